/*
 * Saves the main camera's view as numbered PNG frames while m_StartCapture is on. It renders into
 * its own render texture, reads that back into a reused Texture2D, and writes one file per
 * LateUpdate. It changes the global maximumDeltaTime when capture starts and restores it when
 * capture stops.
 */
using UnityEngine;
using System.IO;

public class CaptureFrame : MonoBehaviour
{
	public bool m_StartCapture;
	private bool m_StartCapturePrev;
	private int frameNo;
	private float m_MaximumDeltaTimePrev;
	private Texture2D m_ScreenTexture;
	[System.NonSerialized]
	public RenderTexture m_RenderTexture;

	public int m_Width = 640;
	public int m_Height = 480;
	public string m_SavePath = string.Empty;
	public int m_FPS = 30;
	
	void Awake ()
	{
		// The render texture size and 24-bit depth are fixed here from the Awake values of m_Width
		// and m_Height.
		m_RenderTexture = new RenderTexture(m_Width, m_Height, 24);
		m_StartCapturePrev = false;
		frameNo = 0;
	}
	
	void LateUpdate ()
	{
		if(m_StartCapture)
		{
			//initialize texture
			if(m_StartCapturePrev == false)
			{
				// Caps the frame delta at one step of m_FPS, so slow frames do not skip game time
				// between saved frames, until the capture is turned off.
				m_MaximumDeltaTimePrev = Time.maximumDeltaTime;
				Time.maximumDeltaTime = 1.0f / (float)m_FPS;
				m_StartCapturePrev = true;

				if(m_ScreenTexture == null || m_ScreenTexture.width != m_Width || m_ScreenTexture.height != m_Height)
				{
 					m_ScreenTexture = new Texture2D(m_Width, m_Height, TextureFormat.RGB24, false);
				}
			}
			
			//capture frame
			Camera cam = Camera.main;
	
			if(cam == null)
			{
				Debug.Log("No camera");
				return;
			}

			// The camera's own target is put back at once so its normal output is not taken over.
			RenderTexture temp = cam.targetTexture;

			cam.targetTexture = m_RenderTexture;
			cam.Render();
			cam.targetTexture = temp;
			
			temp = RenderTexture.active;
			// ReadPixels copies from the active render texture, so it is set here and restored
			// after the copy.
			RenderTexture.active = m_RenderTexture;
			
			m_ScreenTexture.ReadPixels(new Rect(0, 0, m_Width, m_Height), 0, 0);
			
			RenderTexture.active = temp;

			//save
			byte[] bytes = m_ScreenTexture.EncodeToPNG();
			// The frame number is padded to four digits, so frame 7 is written as a0007.png in
			// m_SavePath next to the data folder.
			string fileName = frameNo.ToString("0000");
			File.WriteAllBytes(Application.dataPath +  "/../" + m_SavePath  + "/a" + fileName + ".png", bytes);
			
			frameNo++;
		}
		else
		{
			// The time cap is restored only when a capture was running, so an unset saved value is
			// never applied.
			if(m_StartCapturePrev)
			{
				Time.maximumDeltaTime = m_MaximumDeltaTimePrev;
			}
			m_StartCapturePrev = false;
		}
	}

	void OnDestroy()
	{
		Destroy(m_RenderTexture);
	}
}
