using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LocalisationKit
{
    private Dictionary<string, Dictionary<string, string>> _languages;
    private Dictionary<string, Dictionary<string, string>> _languagesInverted;
    private static LocalisationKit _instance;
    private LocalisationKit()
    {
        Initialize();
    }
    private static string _pathFile = "LocFile";
    public static LocalisationKit Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalisationKit();
				if (Application.systemLanguage == SystemLanguage.ChineseSimplified
					|| (Application.systemLanguage.ToString () != "Dutch"
						&& Application.systemLanguage.ToString () != "English"
						&& Application.systemLanguage.ToString () != "French"
						&& Application.systemLanguage.ToString () != "German"
						&& Application.systemLanguage.ToString () != "Italian"
						&& Application.systemLanguage.ToString () != "Portuguese"
						&& Application.systemLanguage.ToString () != "Spanish")) {
					PlayerPrefs.SetString ("Language", SystemLanguage.English.ToString ());
				}
				else{
					PlayerPrefs.SetString ("Language",Application.systemLanguage.ToString ());
				}
            }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    private void Initialize()
    {
        TextAsset filedata = (TextAsset)Resources.Load(_pathFile, typeof(TextAsset));
        if (filedata == null)
        {
            Debug.LogWarning("Can't find localisation file !");
            return;
        }
        // Only "\r\n" separates rows, so a file saved with bare "\n" line endings loads as a
        // single row. Blank rows are dropped.
        string[] lines = filedata.text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        _languages = new Dictionary<string, Dictionary<string, string>>();
        _languagesInverted = new Dictionary<string, Dictionary<string, string>>();

        var output = lines.Select(str => new { Head = str.Split(";".ToCharArray()).First(), Tail = str.Split(";".ToCharArray()) });
        // The row whose first cell is "id" supplies the keys for every column. First() throws if
        // that row is missing.
        var idLanguage = output.First(s => s.Head.Equals("id"));
        foreach (var line in output)
        {
            // The "id" row is stored as a language too, mapping each id to itself. A repeated
            // first cell throws on Add.
            _languages.Add(line.Head, new Dictionary<string, string>());
            _languagesInverted.Add(line.Head, new Dictionary<string, string>());
            // Cell 0 holds the language name. Rows shorter than the id row simply get fewer
            // entries.
            for (int i = 1; i < idLanguage.Tail.Count() && i < line.Tail.Count(); ++i) {
                // An empty cell leaves that id out, so a language's Count drops below that of
                // complete rows.
                if(line.Tail.ElementAt(i).Equals(string.Empty)){
                    continue;
                }

                // The same text appearing twice in one row maps back to the later id.
                _languagesInverted[line.Head][line.Tail.ElementAt(i)] = idLanguage.Tail.ElementAt(i);
                _languages[line.Head].Add(idLanguage.Tail.ElementAt(i), line.Tail.ElementAt(i));
            }
        }
    }

    public string Translate(string firstLanguage, string secondLanguage, string text)
    {
        string searchKey = text;
        if (_languagesInverted.ContainsKey(firstLanguage) && _languagesInverted[firstLanguage].ContainsKey(text))  //existe dans la langue de départ
        {
            searchKey = _languagesInverted[firstLanguage][text];
        } 
        else //n'existe pas
        {
            // Text that is not found in the starting language is returned unchanged.
            return searchKey;
        }
        // An id that the target language leaves empty is returned as it was given.
        return _languages[secondLanguage].ContainsKey(searchKey) ? _languages[secondLanguage][searchKey] : text;
    }

    public void TranslateAllOnScreen(string oldLanguage, string newLanguage)
    {
        if (oldLanguage.Equals(newLanguage))
            return;
        // Switching only happens between languages with the same number of entries; otherwise the
        // screen is left as it is.
        if (_languages[oldLanguage].Count != _languages[newLanguage].Count)
            return;

		GameObject root = GameObject.Find ("ROOT");
        if (root == null)
        {
            Debug.LogError("A root object named <ROOT> must exist (prerequisite to loc system)");
            Application.Quit ();
            return;
        }
        // Passing true includes inactive children, so hidden text is also translated.
        TextMesh[] foundArray = root.GetComponentsInChildren<TextMesh>(true);
        foreach(TextMesh textmesh in foundArray) {
			TextAreaScript textArea = textmesh.GetComponent<TextAreaScript>();
			if(textArea!=null){
				textArea.Text = Translate(oldLanguage, newLanguage, textArea.Text);
			}else{
				textmesh.text = Translate(oldLanguage, newLanguage, textmesh.text);
			}
        }
    }

    private List<T> GetAllThingsIn<T>(Transform seed) where T :Component {

        List<T> things = new List<T>();
        T[] seedThings = seed.GetComponents<T>();
        foreach (T thing in seedThings)
        {
            things.Add(thing);
        }
        foreach (Transform child in seed)
        {
            List<T> childThings = this.GetAllThingsIn<T>(child);
            foreach (T childThing in childThings)
            {
                things.Add(childThing);
            }
        }
        return things;
    }

    //Sélection de la langue suivante, en partant de la langue présente
    public void NextLanguage()
    {
        // The cycling order is the enumeration order of _languages.
        var newLang = GetNextLanguage(WBProfileManager.Instance.GetLang());
        TranslateAllOnScreen(WBProfileManager.Instance.GetLang(), newLang);
        // With no profile chosen, the choice is kept where GetLang reads it.
        if (WBProfileManager.Instance.ActiveProfile != null) WBProfileManager.Instance.ActiveProfile.LangSetting = newLang;
        else PlayerPrefs.SetString("Language", newLang);
        // The "id" row can be picked as a language, so step once more to move past it.
        if (newLang == "id")
        {
            NextLanguage();
        }
        if (WBProfileManager.Instance.CurrentProfile >= 0)
        {
            WBProfileManager.Instance.SaveProfile();
        }
    }
    //Sélection de la langue précédente, en partant de la langue présente
    public void PrecLanguage()
    {
        var newLang = GetPrecLanguage(WBProfileManager.Instance.GetLang());
        TranslateAllOnScreen(WBProfileManager.Instance.GetLang(), newLang);
        // With no profile chosen, the choice is kept where GetLang reads it.
        if (WBProfileManager.Instance.ActiveProfile != null) WBProfileManager.Instance.ActiveProfile.LangSetting = newLang;
        else PlayerPrefs.SetString("Language", newLang);
        if(newLang == "id"){
            PrecLanguage();
        }
        if (WBProfileManager.Instance.CurrentProfile >= 0)
        {
            WBProfileManager.Instance.SaveProfile();
        }
    }
    public string GetPrecLanguage(string language)
    {
        int langPos = FindLanguagePosition( language);
        var head = _languages.Skip(langPos + 1); //objet langPos+1 à fin
        var tail = _languages.Take(langPos); //objet 0 à langPos-1
        // Reversing head then tail starts the search at langPos-1 and walks backward, wrapping
        // around.
        var newSearch = head.Concat(tail).Reverse(); //commence à objet précédent et termine à objet langPos+1

        //Récupération du premier objet de la liste ayant le même nombre d'éléments dans le dico
        // With none of the same count, the neighbour is taken all the same.
        var first = newSearch.FirstOrDefault(lang => lang.Value.Count == _languages[language].Count);
        return first.Key ?? newSearch.First().Key;
    }
    public string GetNextLanguage(string language)
    {
        int langPos = FindLanguagePosition( language);
        var head = _languages.Skip(langPos + 1); //objet langPos+1 à fin
        var tail = _languages.Take(langPos); //objet 0 à langPos-1
        var newSearch = head.Concat(tail); //commence à objet suivant et termine à objet langPos-1

        //Récupération du premier objet de la liste ayant le même nombre d'éléments dans le dico
        // With none of the same count, the neighbour is taken all the same.
        var first = newSearch.FirstOrDefault(lang => lang.Value.Count == _languages[language].Count);
        return first.Key ?? newSearch.First().Key;
    }

    private int FindLanguagePosition( string language)
    {
        int i = 0;
        for (i = 0; i < _languages.Count; ++i)
        {
            if (language.Equals(_languages.ElementAt(i).Key))
                break;
        }
        // Returns -1 for an unknown language.
        if (i == _languages.Count)
            return -1;
        return i;
    }
}
