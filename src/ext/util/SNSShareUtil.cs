/*
 * Shares text and a URL through SocialConnector, optionally with a screenshot. ShareScreenshot
 * asks the form manager to capture the game view and builds the saved file's path in the capture
 * callback. Both entry points then hand off to a short-lived GameObject whose coroutine waits for
 * that file, calls SocialConnector.Share and destroys the object.
 */
using System;
using UnityEngine;
using System.Collections;
using com.welmelia.android.ktankSLandNews;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.native;
using bririlin.unity.io;
using bririlin.unity.util;

namespace ext.util
{
	public static class SNSShareUtil
	{
		public delegate void OnCaptureCompleted ();

		// コルーチンを回すだけのコンポーネント（MonoBehaviour そのものは付けられない）
		private class ShareBehaviour : MonoBehaviour
		{
		}

		public static void ShareText (String text, String url)
		{
			text = String.IsNullOrEmpty (text) ? String.Empty : text;
			url = String.IsNullOrEmpty (url) ? String.Empty : url;
			Share (text, url);
		}
		
		public static void ShareScreenshot (String text, String url, OnCaptureCompleted method = null)
		{
			text = String.IsNullOrEmpty (text) ? String.Empty : text;
			url = String.IsNullOrEmpty (url) ? String.Empty : url;
			BririlinPlugin.DeleteTmpCaptureDirectory ();
			bool isCutItOut = false;

            form.FormManager.GetInstance().Capture(surface.GameView.GetInstance(), GetCaptureTables(), new bririlin.unity.form.FormManagerBase.OnCaptureCompleted ((String[] files) => {
				// The caller's callback runs before the file list is checked, so it fires even
				// when no file was captured and nothing is shared.
				if (method != null) {
					method.Invoke ();
				}
				if (files == null || files.Length == 0) {
					return;	
				}
				String fileName = files [0]; 
				
                string realPathName;
                String targetDir = Application.persistentDataPath;
                // Keeps everything before the first "/Android" in persistentDataPath, so that path
                // must contain "/Android".
                targetDir = targetDir.Substring(0, targetDir.IndexOf("/Android"));
				targetDir += "/welmelia/";

                realPathName = targetDir + fileName;
				
				Log.Println ("[SNSShareUtil.ShareScreenshot] textureUrl = " + realPathName);
				Share (text, url, realPathName);
			}), isCutItOut, true);
		}
		
		private static void Share (String text, String url, String textureUrl = null)
        {
			GameObject obj = new GameObject ("SNSShareUtil");
			// The coroutine needs a MonoBehaviour host, so a new GameObject carries one until the
			// coroutine ends.
			obj.AddComponent<ShareBehaviour> ().StartCoroutine (Share (obj, text, url, textureUrl));
		}

		private static IEnumerator Share (GameObject obj, String text, String url, String textureUrl = null)
		{
			if (textureUrl != null) {
				// Polls at each end of frame until the file exists, then waits one more frame;
				// text-only shares pass null and skip this.
				do {
					yield return new WaitForEndOfFrame ();	
				} while (!System.IO.File.Exists (textureUrl));
				yield return new WaitForEndOfFrame ();	
			}
			
			SocialConnector.Share (text, url, textureUrl);
			UnityEngine.Object.Destroy (obj);
		}
		
		private static String[] GetCaptureTables ()
		{	
			bririlin.unity.ui.Canvas canvas = bririlin.unity.ui.Canvas.GetInstance ();
			int width = canvas.GetWidth ();
			int height = canvas.GetHeight ();
			// One table built from the canvas size, e.g. "720:1280,_share_screenshot" for a 720 by
			// 1280 canvas.
			return new String[]{width + ":" + height + ",_share_screenshot"};
		}
	}
}
