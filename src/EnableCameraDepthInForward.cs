using UnityEngine;


[RequireComponent (typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {

	void Start ()
	{
		Set();
	}
	//bitno za refractiona camera i glass efekat
	void Set ()
	{
		if (camera.depthTextureMode == DepthTextureMode.None)
		{
			camera.depthTextureMode = DepthTextureMode.Depth;
		}
	}
}
