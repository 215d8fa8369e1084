using UnityEngine;
using System.Linq;
using System.Xml.Linq;
using UnityEngine.UI;

/// <summary>
/// Static language manager 
/// Default idiom Spanish
/// English and Spanish supported
///
/// Usage: 
/// LanguageManager.SetLanguage(1); //sets Spanish. Run only one when loading the level that uses texts
/// LanguageManager.SetText(someUIText, YOUR_TEXT_ID) // Sets the right text 
/// LanguageManager.SetText(someUIButton, YOUR_TEXT_ID) // Sets the right texto inside buttons
///
/// </summary>

public static class LanguageManager {

	/// <summary>
	/// Resources paths without an extension.
	/// </summary>
	private const string SPANISH_FILE = "Language/es";
	private const string ENGLISH_FILE = "Language/en"; 

	public const int SPANISH = 1;
	public const int ENGLISH = 2;

	private static XDocument document;
	/// <summary>
	/// Stays -1 until SetLanguage has been called.
	/// </summary>
	private static int language = -1;

	public static int GetLanguage(){
		return language;
	}

	//Loads XML file according to Language argument
	public static void SetLanguage(int languageID){
		
		// Any other id falls back to Spanish and stores SPANISH.
		language = languageID;

		string path;

		switch(languageID)
		{
		case SPANISH:
			path = SPANISH_FILE;
			break;
		case ENGLISH:
			path = ENGLISH_FILE;
			break;
		default:
			path = SPANISH_FILE;
			language = SPANISH;
			break;
		}

		//load specific file and parse it 
		TextAsset languageFile = Resources.Load<TextAsset>(path);
		// Replaces the loaded document, so it must be called before any GetText.
		document = XDocument.Parse(languageFile.text);
	}


	//Sets the proper Text 
	public static void SetText(Text textComponent, int id){
		textComponent.text = GetText (id);
	}

	//Sets the proper Text inside Buttons
	public static void SetText(Button button, int id){
		// Writes to the first Text found under the button.
		button.GetComponentInChildren<Text>().text=GetText (id);
	}

	//returns a string according to specific Xml ID (look at the XMLs of each Language)
	public static string GetText(int id){

		// The id indexes every descendant in document order, nested elements included. Reordering
		// the XML changes which text each id returns.
		var values = document.Root.Descendants ();

		//In case XMLs and enum mismatch (or other error)
		if(id>= values.Count()){
			// An id past the end gives an empty string instead of throwing.
			return string.Empty;
		}

		return values.ElementAt(id).Value;
	}

}
