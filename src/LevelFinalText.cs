/*
 * Fills a letter-style screen for the finished level, with sender, recipient, subject and body,
 * typing each field out one character at a time. On every enable the four fields are cleared, the
 * level's strings are chosen, and a typing sound starts. One coroutine then types the fields in
 * order and stops the sound at the end. The strings come from switches on
 * Manager_LevelItems.LevelNumber with cases for levels 1 to 5, and any other number gets
 * placeholder values.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class LevelFinalText : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI finalText;
    /// <summary>
    /// Seconds waited after each typed character. A 200-character body takes at least about 4
    /// seconds, and frame timing can add more.
    /// </summary>
    private float delay = 0.02f;
    [SerializeField] private TextMeshProUGUI fromEmail;
    [SerializeField] private TextMeshProUGUI toEmail;
    [SerializeField] private TextMeshProUGUI subject;

    /// <summary>
    /// These hold the chosen texts between OnEnable and the typing coroutine, which reads them only
    /// once it runs.
    /// </summary>
    string fromEmailText;
    string toEmailText;
    string subjectText;
    string fullText;

    /// <summary>
    /// Runs again on every enable, so reopening the screen restarts the typing from empty fields.
    /// </summary>
    private void OnEnable()
    {
        // The visible fields are blanked first so the previous level's text isn't shown while a
        // field waits its turn to be typed.
        ClearTexts();
        fullText = GetFullTextForTheEmail();
        // Must run before the coroutine starts, because the coroutine reads the header fields it
        // sets.
        SetFromAndToFields();
        // Sound index 5 keeps playing through all four fields and is stopped only after the body
        // is typed.
        SoundManager.Instance.PlaySound(5);
        StartCoroutine(TypeTextCoroutine());
    }

    void ClearTexts()
    {
        fromEmail.text = "";
        toEmail.text = "";
        subject.text = "";
        finalText.text = "";
    }
    /// <summary>
    /// Each yield waits for the nested coroutine to finish, so the fields appear strictly one after
    /// another: sender, recipient, subject, then body.
    /// </summary>
    private IEnumerator TypeTextCoroutine()
    {
        yield return StartCoroutine(TypeText(fromEmailText, fromEmail));
        yield return StartCoroutine(TypeText(toEmailText, toEmail));
        yield return StartCoroutine(TypeText(subjectText, subject));
        yield return StartCoroutine(TypeText(fullText, finalText));
        // This stops whatever clip is on SoundManager's shared effect source.
        SoundManager.Instance.StopSound();
    }
    /// <summary>
    /// Appends one character per step and reassigns the whole text each time. An empty string
    /// finishes at once without waiting.
    /// </summary>
    private IEnumerator TypeText(string text, TextMeshProUGUI textComponent)
    {
        textComponent.text = ""; // Clear the text at start
        foreach (char letter in text.ToCharArray())
        {
            textComponent.text += letter;
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Unknown level numbers return a single space, so the body types one blank character.
    /// </summary>
    string GetFullTextForTheEmail()
    {
        switch (Manager_LevelItems.LevelNumber)
        {
            case 1:
                return "Dear Subjects!\n\n Your magnificent and all-powerful princess finds herself in a bit of a pickle - locked in this silly tower, whose only merit is the available internet connection. \n\nBut what good is my awe-inspiring gift, the books on self-improvement I've read, and the unwritten beauty around me if I cannot enjoy freedom? I seek a brave hero (who knows, perhaps my future husband?) who dares to rescue me. \n\nBut let me warn you - my patience is not endless! If this matter is not resolved within a week, I cannot be held responsible for my actions, and I might start leaking the royal kitchen's secret recipes online. Let everyone learn how to prepare the true 'Liberation Pie'! \n\nDM me. \n\nP.S. Preference given to those who send digital keys for new games in their first message (it's dreadfully boring here!).";
            case 2:
                return "Is there a discount if I buy two swords at once? And is it possible to buy on credit? \n\n I met a princess online. After a bit of chatting, she told me we couldn't meet yet. I was surprised - I sent a splendid photo, and I can support her financially (or so I said). But then she insisted. She claims she's not ready to meet because she's locked in a tower, courtesy of an evil witch. \n\nSo, I might need the weapons just in case, to scare off the witch. As soon as the witch is intimidated, she'll release her captive, and the king will reward me richly. And I'm not guessing here; I've corresponded with him about it. He said: 'Of course, I'll make you rich! Just like that!' \n\nSo, once I live the high life, I'll repay you with interest. Deal?";
            case 3:
                return "Read carefully, old man. \n\n Your daughter's suitor is here, flashing his swords, making demands… Even suggested a compromise, saying he'd enrich me later (heard that one before). The naive fool thought I had captured your daughter. \n\n But things aren't going well for him - and I'm giving your family three days to pay the full ransom. No money in the kingdom? Borrow it, I don't care. Fail to pay, and the fool goes into the pot. \n\n Time for dinner! \n\n P.S. I'm not entirely sure I should be mentioning this, but I would advise you to keep an eye on your daughter. It seems ironic, given that I'm the witch here, but her tastes are quite frankly a bit alarming.";
            case 4:
                return "Ha-ha-ha, the fool fell for it. \n\nIt's especially amusing that they try to threaten me, demanding a ransom. They say if I don't pay, it's curtains for him. And here I am, dreaming of just that. I was the one who sent him to that witch! Let those bandits tear each other apart! Let it be known that NO ONE - ABSOLUTELY NO ONE - dares to threaten my daughter, even online! People must understand what is permissible and what is not!\n\nWe've played them all, darling. But I've always said your father is a master strategist, feared and respected by all. I hope you haven't been too bored in your tower. \n\nThe threat is over; you can come out now!";
            case 5:
                return "Dear Fairy Godmentor, \n\nAh, the perils of a princess with a penchant for interior design! Perhaps you were right when you advised against indulging too much in one's whims. But how can one not, when one is born to a life of whimsy? \n\nHere's what I know for sure: I need to keep my wits about me and plan more prudently. How many more times will dear old dad believe someone's been rude to me? How many more 'heroes' will heed my call, oblivious to the fate that befell all who came before them? \n\nAnd the saddest part... It's hardly ever worth it. I always dreamed of owning property in the 'Forest of Fortunes'. I didn't expect it to be so utterly dismal. Mosquitoes, darkness... and let's not even mention the lack of a proper staircase between floors. I truly feel for the guy - how could he ever live here? Personally, I'm already dreaming of returning to my tower; I've grown weary of this place far too quickly. \n\nKisses and hugs!";
            default:
                return " ";

        }
    }

    /// <summary>
    /// Sets the three header fields instead of returning values. Unknown levels get "0" in each.
    /// </summary>
    void SetFromAndToFields()
    {
        switch (Manager_LevelItems.LevelNumber)
        {
            case 1:
                fromEmailText = "Princess of Wi-Fi-land";
                toEmailText = "All Under the Heavens";
                subjectText = "A Call for a Hero";
                break;
            case 2:
                fromEmailText = "Newly Minted Knight #1";
                toEmailText = "Online Armory";
                subjectText = "Inquiry on a Bulk Purchase";
                break;
            case 3:
                fromEmailText = "Senior Witch of the Net";
                toEmailText = "The Aging Dictator";
                subjectText = "Pay Up or Else";
                break;
            case 4:
                fromEmailText = "Supreme Strategist of the Kingdom";
                toEmailText = "My Shining Star";
                subjectText = "The Fool Took the Bait";
                break;
            case 5:
                fromEmailText = "Disenchanted Princess";
                toEmailText = "Fairy Godmentor";
                subjectText = "The Great Furniture Fiasco";
                break;
            default:
                fromEmailText = "0";
                toEmailText = "0";
                subjectText = "0";
                break;
        }
    }
}
