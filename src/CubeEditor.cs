using UnityEngine;

/// <summary>
/// Shows the editor's text, such as the errors that CubeIO reports.
/// </summary>
public class CubeEditor : MonoBehaviour {
	static string _text = "";
	
	public static void SetText(string text){
		_text = text;
	}
	
	public void OnGUI(){
		GUI.Label(new Rect(0,0,512,32), _text);
	}
}
