/*
 * Starts a two-step exchange between this character and another. It shows its own line through
 * ChatManager for 3 seconds, waits, then asks the other AnimalBehaviour to reply.
 * Set_CurrentTalkType picks greeting or help mode and Talk_To_NPC starts the matching coroutine.
 * The lines come from the Dialouges table on the ChatManager object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class TalkingBehaviour : MonoBehaviour
{
    public enum TalkType
    {
        Greet,
        Help
    };

    public TalkType _currenTalkType;

    public int HelpIndex;       

    public void Set_CurrentTalkType(string query)
    {
        // Matches are exact and case-sensitive; any other query leaves the mode unchanged.
        if (query.Equals("help"))
        {
            _currenTalkType = TalkType.Help;
        }
        else if (query.Equals("greet"))
        {
            _currenTalkType = TalkType.Greet;
        }        
           
    }

    public void Talk_To_NPC()
    {
        switch (_currenTalkType)
        {
            case TalkType.Greet:
                StartCoroutine(Greet_NPC_And_Reply(3.0f));
                break;
            case TalkType.Help:
                StartCoroutine(Take_Help(3.0f));
                break;
        }
    }

    IEnumerator Greet_NPC_And_Reply(float wait)
    {
        // The partner is captured before the wait, so a change to ToTalk during it does not
        // redirect the reply.
        GameObject targetObj = null;
        if (GetComponent<InteractionManager>().ToTalk != null)
        {
            targetObj = GetComponent<InteractionManager>().ToTalk;
        }

        Dialouges.Data Greets = SingletonForScripts<ChatManager>.Instance.gameObject.GetComponent<Dialouges>().Game_Dialouges;

        int rndm_Count = Greets.Greetings.Count;
        // An empty Greetings list makes Random.Range(0, 0) return 0, and the lookup then throws.
        int rndm_No = Random.Range(0, rndm_Count);

        string reply = Greets.Greetings[rndm_No].my_Dialouge;

        SingletonForScripts<ChatManager>.Instance.ShowDialog(gameObject, reply, PositionSet.right, 3);

        yield return new WaitForSeconds(wait);

        if (targetObj != null)
        {
            // Passes the chosen greeting index on to the partner's reply.
            targetObj.GetComponent<AnimalBehaviour>().Greet_Reply(rndm_No);
        }
    }

    IEnumerator Take_Help(float wait)
    {
        GameObject targetObj = null;
        if (GetComponent<InteractionManager>().ToHelp != null)
        {
            targetObj = GetComponent<InteractionManager>().ToHelp;
        }

        Dialouges.Data Help = SingletonForScripts<ChatManager>.Instance.gameObject.GetComponent<Dialouges>().Game_Dialouges;

        int rndm_Count = Help.Help_Questions[Constants.selectedLevel ].help_String.Count;

        // Selects the level's entry by Constants.selectedLevel, then the line by HelpIndex, which
        // must be in range.
        string reply = Help.Help_Questions[Constants.selectedLevel].help_String[HelpIndex];

        SingletonForScripts<ChatManager>.Instance.ShowDialog(gameObject, reply, PositionSet.right, 3);

        yield return new WaitForSeconds(wait);

        if (targetObj != null)
        {
            targetObj.GetComponent<AnimalBehaviour>().Help_Reply(HelpIndex);
        }
    }
}
