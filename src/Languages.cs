/*
 * Chooses a language name from the device's system language, then loads the "lang" text asset from
 * Resources as XML and keeps the child element named after that language in a static field.
 * searchElement reads that element's children by their name attribute, so Awake must have run
 * before any lookup, and the static state is shared by every caller.
 */
using UnityEngine;
using System.Xml;

public class Languages : MonoBehaviour {

    private static string language;
    private static XmlNode nodes;

    private void Awake()
    {
       
        if(Application.systemLanguage == SystemLanguage.German)
        {
            language = "German";
        }
        else if(Application.systemLanguage == SystemLanguage.English)
        {
            language = "English";
        }
        else if(Application.systemLanguage == SystemLanguage.Italian)
        {
            language = "Italian";
        }
        else
        {
            language = "English";
        }
        
        TextAsset lang = (TextAsset)Resources.Load("lang", typeof(TextAsset));
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(lang.text);

        // Scans the children of the document's second top-level node; with no break, the last
        // child whose name matches wins.
        for ( int i = 0; i < xmlDocument.ChildNodes[1].ChildNodes.Count; i++ )
        {
            if(xmlDocument.ChildNodes[1].ChildNodes[i].Name == language)
            {
                nodes = xmlDocument.ChildNodes[1].ChildNodes[i];
            }
        }
        

    }

    // Use this for initialization
    void Start () {
        
    }

    public static string searchElement(string elemName)
    {
        for (int i = 0; i < nodes.ChildNodes.Count; i++)
        {
            if (nodes.ChildNodes[i].Attributes["name"].Value == elemName)
            {
                string text = nodes.ChildNodes[i].InnerText.Replace('$', '\n');
                return text;
            }
        }
        return string.Empty;
    }
}
