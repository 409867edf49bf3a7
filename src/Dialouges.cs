/*
 * Loads the dialogue table from the text asset Resources/Dialouges/DialougesList on Start. It
 * deserializes it with Json.NET into Game_Dialouges, whose lists other scripts index by position.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class Dialouges : MonoBehaviour
{
    [System.Serializable]
    public class Data
    {
        public List<Dialouge> Greetings = new List<Dialouge>();

        public List<Dialouge> Greet_Positive_Replies = new List<Dialouge>();

        public List<Dialouge> Greet_Negative_Replies = new List<Dialouge>();

        /// <summary>
        /// One entry per level; TalkingBehaviour picks the entry by Constants.selectedLevel and
        /// then a string by index.
        /// </summary>
        public List<Help_Dialouges> Help_Questions = new List<Help_Dialouges>();

        public List<Help_Dialouges> Help_Replies = new List<Help_Dialouges>();
    }

    [System.Serializable]
    public class Dialouge
    {
        public string my_Dialouge;
    }

    [System.Serializable]
    public class Help_Dialouges
    {
        public List<string> help_String;
    }

    public Data Game_Dialouges;

   

    void Start()
    {
        TextAsset asset = Resources.Load("Dialouges/DialougesList") as TextAsset;
        string text =asset.ToString();
        Game_Dialouges = new Data();
        Game_Dialouges = JsonConvert.DeserializeObject<Data>(text);
    }
}
