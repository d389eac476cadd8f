using System.Linq;
using UnityEngine;
using Xunit;

public class LanguageAndCameraTests : GameTest
{
	static Transform Cam { get { return Camera.main.transform; } }

	[Fact]
	public void Probe()
	{
		Profile();
		Host.LoadScene("WBEditorScene");
		AdditiveZoomCameraScript.ZMax = -19; AdditiveZoomCameraScript.ZMin = -19.5f;
		for (int i = 0; i < 40; i++) { Host.Scroll(1); Host.Frames(25); }
		System.Console.WriteLine("in " + Cam.position.z);
		for (int i = 0; i < 40; i++) { Host.Scroll(-1); Host.Frames(25); }
		System.Console.WriteLine("out " + Cam.position.z);
		AdditiveZoomCameraScript.ZMax = -2; AdditiveZoomCameraScript.ZMin = -40;
		Host.MoveMouse(new Vector3(0, 0, 0));
		Host.Press(null);
		Host.MoveMouse(new Vector3(-10, 5, 0));
		Host.Frame();
		System.Console.WriteLine("drag " + Cam.position.x+" "+Cam.position.y);
		Host.MoveMouse(new Vector3(-100, 5, 0));
		Host.Frame();
		System.Console.WriteLine("drag " + Cam.position.x+" "+Cam.position.y);
		Host.Release(null);
		Host.Frame();
		System.Console.WriteLine("drag " + Cam.GetComponent<InvertedDragObjectScript>());
		Host.Touch(new Vector2(100, 100), new Vector2(200, 100));
		Host.Touch(new Vector2(0, 100), new Vector2(300, 100));
		System.Console.WriteLine("pinch " + Cam.position.z + " " + Cam.GetComponent<PinchScript>());
		Host.Touch(new Vector2(0, 100), new Vector2(3000, 100));
		System.Console.WriteLine("pinch " + Cam.position.z);
		Host.Touch();
		Host.Frame();
		System.Console.WriteLine("pinch " + Cam.GetComponent<PinchScript>() + Object.FindObjectOfType(typeof(GUIScript)).GetType() + ((GUIScript)Object.FindObjectOfType(typeof(GUIScript))).CurrentState);
		System.Console.WriteLine("errs " + string.Join("|", Host.Logs.Where(l => l.StartsWith("Error"))));
	}
}
