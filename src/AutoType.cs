/*
 * Shows a scripted conversation one line at a time. StoryLine picks the line and the speaker
 * portrait for the current pack, level and nextCount, and Type reveals that line letter by letter
 * into a UI Text. Start reads the pack and level from DataManager once and loads the first line,
 * but it does not start typing. Each call to Next either advances nextCount and types the
 * following line, or, once a line has raised finished, swaps the panel animators, resets the
 * counters and tells GameManeger the panel closed. The txt field carries the chosen line from
 * StoryLine to Type, which empties it when typing begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;


public class AutoType : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it holds whichever AutoType woke last and gives static access to it.
    /// </summary>
    public static AutoType instance;
    /// <summary>
    /// Seconds waited after each letter. WaitForSeconds resumes no sooner than the next frame, so
    /// at 60 fps a value of 0.01 still shows about one letter per frame.
    /// </summary>
    public float letterPause = 0.01f;
    /// <summary>
    /// Its runtimeAnimatorController is replaced by storyAnimDown when the conversation ends, and
    /// that swap is what picks the panel's exit animation.
    /// </summary>
    public Animator storyPanel;
    /// <summary>
    /// Receives storyTransFadeOut on close, and the Image on the same object is disabled at that
    /// moment.
    /// </summary>
    public Animator storyTran;
    public RuntimeAnimatorController storyAnimDown;
    public RuntimeAnimatorController storyTransFadeOut;
    /// <summary>
    /// Must carry a UI Text component. Start reads that Text's editor text, and TypeText rewrites
    /// it on every letter.
    /// </summary>
    public GameObject textGO;
    /// <summary>
    /// StoryLine switches this portrait between the two sprites below to show who speaks the
    /// current line.
    /// </summary>
    public Image personImg;
    public Sprite policman;
    public Sprite detective;


    /// <summary>
    /// Copied once in Start from DataManager.currentLevelNo. Only the values 0 and 14 have dialogue
    /// in StoryLine.
    /// </summary>
    private int currnt_level;
    /// <summary>
    /// Copied once in Start from DataManager.currentStageNo. StoryLine has entries for 0 through
    /// 11.
    /// </summary>
    private int current_pack;
    /// <summary>
    /// Holds the line chosen by StoryLine until it is typed. Type empties it as soon as typing
    /// starts.
    /// </summary>
    private string txt;
    /// <summary>
    /// Position of the line within the current sequence. Next raises it by one, and the closing
    /// branch sets it back to 0.
    /// </summary>
    private int nextCount=0;
    /// <summary>
    /// StoryLine raises this on the last line of each sequence. While it is true, the next call to
    /// Next closes the panel instead of advancing.
    /// </summary>
    private bool finished = false;


    void Awake()
    {
        // Awake runs before any Start in the scene, so other scripts can already use instance from
        // their own Start.
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Pack and level are read only here, so a later change in DataManager does not change
        // which dialogue this panel shows.
        current_pack = DataManager.instance.currentStageNo;
        currnt_level = DataManager.instance.currentLevelNo;

        // Seeds txt with the label's editor text. If StoryLine has no entry for this pack and
        // level, txt keeps that text instead of holding null.
        txt = textGO.GetComponent<Text>().text;

        StoryLine();
       
    }

    /// <summary>
    /// Hands the current txt to TypeText starting from an empty prefix, so the label is rebuilt
    /// from its first letter. StoryLine must run first, because Type reads whatever txt holds and
    /// leaves it empty afterwards. A second call without StoryLine passes an empty message, which
    /// writes nothing, so the label keeps what it last showed.
    /// </summary>
    public void Type()
    {
        // The line is copied before the field is cleared, because the coroutine needs the full
        // line.
        string original_message = txt;
        txt = string.Empty;
        // A line still being typed stops, so only the new line writes the label.
        StopAllCoroutines();
        // txt is now empty and serves as the starting prefix, so each letter is appended to an
        // empty string.
        StartCoroutine(TypeText(original_message,txt));
    }

    /// <summary>
    /// Letters build up in typed and never touch the txt field.
    /// </summary>
    IEnumerator TypeText(string message,string typed)
    {
        // For "Woah!" the label shows W, Wo, Woa, Woah and Woah! in turn, with a letterPause wait
        // after each one, including the last. An empty message ends at once without touching the
        // label.
        foreach (char letter in message.ToCharArray())
        {
            typed += letter;
            // The whole prefix is written each time rather than appended to the label, so whatever
            // the label held before is replaced on the first letter.
            textGO.GetComponent<Text>().text = typed;
            // WaitForSeconds counts scaled time, so typing pauses while Time.timeScale is 0.
            yield return new WaitForSeconds(letterPause);
        }
    }


    private void StoryLine()
    {
        // Three nested switches choose the line: current_pack, then currnt_level, then nextCount.
        // A combination with no case leaves txt, the sprite and finished as they were, and only
        // the last case of each sequence sets finished. For a pack and level with no entry,
        // finished is never raised, so every Next takes the advancing branch.
        switch (current_pack)
        {
            case 0:
                switch (currnt_level)
                {
                    // Level 0 opens the pack. This sequence runs from nextCount 0 to 6, which is
                    // seven lines.
                    case 0:
                        switch (nextCount)
                        {
                            case 0:
                                txt ="Thank god you are here. The museum has been robbed! What are we going to do?";
                                // Every case assigns the sprite, even when the speaker is the same
                                // as in the previous line, so each case sets its portrait without
                                // relying on the one before.
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt =" How about catching the thieves, you know? Just sayin, that is your job isn’t it?";
                                personImg.sprite = detective;
                                break;
                            case 2:
                                txt ="Can’t you be civil with me for one second? We already did, but he ain’t revealing a thing.";
                                personImg.sprite = policman;
                                break;
                            case 3:
                                txt ="Tough nut to crack until I crack his nut. Then we will see.";
                                personImg.sprite = policman;
                                break;
                            case 4:
                                txt ="Awright tough guy. Any leads?";
                                personImg.sprite = detective;
                                break;
                            case 5:
                                txt ="Yes, evidence suggests that they broke in from the Egypt exhibit, all it’s valuable treasures, stolen! What would Cleopatra say??";
                                personImg.sprite = policman;
                                break;
                            case 6:
                                txt ="No police allowed in until I say so now. Let me investigate and see what I can find";
                                personImg.sprite = detective;
                                // This is the last line of the sequence. Setting finished makes
                                // the following Next close the panel rather than look up nextCount
                                // 7.
                                finished = true;
                                break;

                        }
                        // If nextCount is past the last case, nothing matches and txt keeps its
                        // previous content, which is empty after Type.
                        break;
                    // This is a single-line entry with no nextCount switch. finished is set on the
                    // first lookup, so one Next closes the panel.
                    case 14:
                        txt = "Yes, we found some of the loot!";
                        personImg.sprite = detective;
                        finished = true;
                        break;
                }
                break;
            // Pack 1 reverses the pattern: one line at level 0 and seven at level 14 (nextCount 0
            // to 6).
            case 1:
                switch (currnt_level)
                {
                    // Like pack 0 level 14, this ignores nextCount and finishes at once.
                    case 0:
                        txt = "Let’s  jump right in and figure out this case.";
                        personImg.sprite = detective;
                        finished = true;
                        break;
                    case 14:
                        switch (nextCount)
                        {
                            case 0:
                                txt = " It’s great to see you back! Did your dogs find anything?";
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt = " Yes! We found the Egyptian artifacts hidden beneath a crevice. But there’s more.";
                                personImg.sprite = detective;
                                break;
                            case 2:
                                txt = "Well? Don’t make me beg, cmon!";
                                personImg.sprite = policman;
                                break;
                            case 3:
                                txt = "Actually, I would love to make you do that, but here it is. They were 3 thieves not one.";
                                personImg.sprite = detective;
                                break;
                            case 4:
                                txt = "And while 2 of them flushed this exhibit clean, the other one was out scouting for the next one.";
                                personImg.sprite = detective;
                                break;
                            case 5:
                                txt = "Interesting. And which one did they target next?";
                                personImg.sprite = policman;
                                break;
                            case 6:
                                txt = " These footsteps are headed straight towards the Indian exhibit baby! Wohoo!";
                                personImg.sprite = detective;
                                finished = true;
                                break;

                        }
                        break;
                }
                break;
            // Pack 2 has five lines at level 0 (nextCount 0 to 4) and two at level 14.
            case 2:
                switch (currnt_level)
                {
                    case 0:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "Welcome to India, the enchanted land.";
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt = "Look here, someone tripped and fell smack on their face.";
                                personImg.sprite = detective;
                                break;
                            case 2:
                                txt = "Judging by the blood, they seem to have lost a tooth which might be…aha…got it!";
                                personImg.sprite = detective;
                                break;
                            case 3:
                                txt = "You found a tooth? What use is that?";
                                personImg.sprite = policman;
                                break;
                            case 4:
                                txt = "Send it to forensics and ask them to search the criminal database. Let me look for more clues meanwhile.";
                                personImg.sprite = detective;
                                finished = true;
                                break;

                        }
                        break;
                    case 14:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "The forensic reports just came back. And the tooth didn’t match anything.";
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt = "Too bad. Let’s keep digging.";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                }
                break;
            // Pack 3 has two lines at level 0 and four at level 14. Level 14 runs through
            // nextCount 0, 1, 2 and 3, and the Next after 3 closes the panel.
            case 3:
                switch (currnt_level)
                {
                    case 0:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "But it’s lunch break…and I smell ham!";
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt = "Let’s get to work. We will have plenty of time to eat later.";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                    case 14:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "The Indian artifacts are safe and secure now. I also found something resembling a Dragon horn. Dragons!";
                                personImg.sprite = detective;
                                break;
                            case 1:
                                txt = "You should get your game up old friend. I spoke with forensics and it matches a woman known to work in a famous Chinese syndicate";
                                personImg.sprite = detective;
                                break;
                            case 2:
                                txt = "That’s it! That’s the reason they targeted China. The syndicate will be able to provide a distribution network to sell off those stolen artifacts.";
                                personImg.sprite = detective;
                                break;
                            case 3:
                                txt = "Land of the dragon. Here we come!";
                                personImg.sprite = policman;
                                finished = true;
                                break;
                        }
                        break;
                }
                break;
            // Pack 4 has four lines at level 0 and two at level 14.
            case 4:
                switch (currnt_level)
                {
                    case 0:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "Embrace the Feng Shui!";
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt = "Will you get back here and help me move this statue or what?";
                                personImg.sprite = detective;
                                break;
                            case 2:
                                txt = "Awright, awright. Here you go.";
                                personImg.sprite = policman;
                                break;
                            case 3:
                                txt = "How did that big stain mark get under there?";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                    case 14:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "The stain mark was definitely blood. I found a strange symbol of the Sun underneath that stain.";
                                personImg.sprite = detective;
                                break;
                            case 1:
                                txt = "As in, throw the robbers to the sun and let them burn?";
                                personImg.sprite = policman;
                                finished = true;
                                break;
                        }
                        break;
                }
                break;
            // Pack 5 has two lines at level 0 and four at level 14.
            case 5:
                switch (currnt_level)
                {
                    case 0:
                        switch (nextCount)
                        {
                            case 0:
                                txt = " Are we there yet?";
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt = "Patience, old friend.";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                    case 14:
                        switch (nextCount)
                        {
                            case 0:
                                txt = " I found out what the strange symbol stands for.";
                                personImg.sprite = detective;
                                break;
                            case 1:
                                txt = "Ancient Mayan used to pray to the Sun god, their lives revolved around the solar cycles.";
                                personImg.sprite = detective;
                                break;
                            case 2:
                                txt = "Which means?";
                                personImg.sprite = policman;
                                break;
                            case 3:
                                txt = "We are off to explore the Mayan exhibit! And we are closer to solving this case now.";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                }
                break;
            // Pack 6 has four lines at level 0, while level 14 is another single line that sets
            // finished immediately.
            case 6:
                switch (currnt_level)
                {
                    case 0:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "Do you see what I see?";
                                personImg.sprite = detective;
                                break;
                            case 1:
                                txt = "Why have they left that talisman over there? It seems very light.";
                                personImg.sprite = policman;
                                break;
                            case 2:
                                txt = "Don’t touch it!";
                                personImg.sprite = detective;
                                break;
                            case 3:
                                txt = "Why is it starting to glow? What is happening to my fingers?!";
                                personImg.sprite = policman;
                                finished = true;
                                break;
                        }
                        break;
                    case 14:
                        txt = "My fingers have turned green. This thing is radioactive!";
                        personImg.sprite = policman;
                        finished = true;
                        break;
                }
                break;
            // Pack 7 has five lines at level 0 and two at level 14.
            case 7:
                switch (currnt_level)
                {
                    case 0:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "It’s just some ancient paint leaking out from the broken talisman! More importantly,";
                                personImg.sprite = detective;
                                break;
                            case 1:
                                txt = "a hidden parchment just popped out of the talisman.";
                                personImg.sprite = detective;
                                break;
                            case 2:
                                txt = "What good is this hidden parchment?";
                                personImg.sprite = policman;
                                break;
                            case 3:
                                txt = "It was put there by our genius robbers, but they forgot to take the talisman with them.";
                                personImg.sprite = detective;
                                break;
                            case 4:
                                txt = "My dogs will pick up their scent. Here boy!";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                    case 14:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "These dogs are running like crazy. Tell the brutes to slow down!";
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt = "They have a scent. We have a break here, let’s follow them and see where they lead.";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                }
                break;
            // Pack 8 has six lines at level 0 (nextCount 0 to 5) and three at level 14.
            case 8:
                switch (currnt_level)
                {
                    case 0:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "The romans sure knew how to live!";
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt = "Down boy! What is the dog upto?";
                                personImg.sprite = detective;
                                break;
                            case 2:
                                txt = "Stop. Stahp. Staaahp! I am too old to die!";
                                personImg.sprite = policman;
                                break;
                            case 3:
                                txt = "He isn’t attacking you.";
                                personImg.sprite = detective;
                                break;
                            case 4:
                                txt = "He just pounced on that empty case and is pawing it, maybe he is trying to open it.";
                                personImg.sprite = detective;
                                break;
                            case 5:
                                txt = "Let’s help him out then.";
                                personImg.sprite = policman;
                                finished = true;
                                break;
                        }
                        break;
                    case 14:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "Seems to be a treasure chest, except it’s empty.";
                                personImg.sprite = detective;
                                break;
                            case 1:
                                txt = "Nope, look! We have a coin with a lion on it.";
                                personImg.sprite = policman;
                                break;
                            case 2:
                                txt = "We need to find out what that lion means. And fast.";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                }
                break;
            // Pack 9 has two lines at level 0 and three at level 14.
            case 9:
                switch (currnt_level)
                {
                    case 0:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "That coin with the lion on it? That was the currency of the Royals of Prisasia.";
                                personImg.sprite = detective;
                                break;
                            case 1:
                                txt = " So this is what it was about all along! But why Lions?";
                                personImg.sprite = policman;
                                finished = true;
                                break;
                        }
                        break;
                    case 14:
                        switch (nextCount)
                        {
                            case 0:
                                txt = " What did the Royals of Prisasia have to do with Lions?";
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt = " Legend has it that the royals were rich, powerful and had Lions as pets! They also hated Dentists…";
                                personImg.sprite = detective;
                                break;
                            case 2:
                                txt = "Woah!";
                                personImg.sprite = policman;
                                finished = true;
                                break;
                        }
                        break;
                }
                break;
            // Pack 10 has four lines each at level 0 and at level 14.
            case 10:
                switch (currnt_level)
                {
                    case 0:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "The Royals, isn’t it splendid? The marbles, the paintings, so lavish!";
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt = "  What’s that pungent smell?";
                                personImg.sprite = detective;
                                break;
                            case 2:
                                txt = " Let me check…it’s a…corpse! This girls’s dead here!";
                                personImg.sprite = policman;
                                break;
                            case 3:
                                txt = "  Damn. She must be one of the robbers. But why did they kill and leave her behind? Something doesn’t add up.";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                    case 14:
                        switch (nextCount)
                        {
                            case 0:
                                txt = " Something’s fishy. If they left evidence like a dead body,";
                                personImg.sprite = detective;
                                break;
                            case 1:
                                txt = "they must be someone close to the investigation, confident that they can get away with it.";
                                personImg.sprite = detective;
                                break;
                            case 2:
                                txt = "I can’t believe any detective would do such a thing.";
                                personImg.sprite = policman;
                                break;
                            case 3:
                                txt = "That was why the one robber that you caught refused to divulge any information. He was threatened!";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                }
                break;
            // Pack 11 is the highest pack handled. Any larger pack matches no case and leaves txt
            // untouched.
            case 11:
                switch (currnt_level)
                {
                    case 0:
                        switch (nextCount)
                        {
                            case 0:
                                txt = " Are we done here? I am hungry. My tummy just growled.";
                                personImg.sprite = policman;
                                break;
                            case 1:
                                txt = "We are almost there old friend. Let’s find out who’s behind this whole mess.";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                    // This is the longest closing sequence: eight lines, nextCount 0 to 7, with
                    // the speaker changing between the two sprites case by case.
                    case 14:
                        switch (nextCount)
                        {
                            case 0:
                                txt = "You killed her! You stole the artifacts! Why?";
                                personImg.sprite = detective;
                                break;
                            case 1:
                                txt = " I just punched her because I was angry, not my mistake if she couldn’t take a few hits. And I love money, so why not?";
                                personImg.sprite = policman;
                                break;
                            case 2:
                                txt = " But then, why involve me?";
                                personImg.sprite = detective;
                                break;
                            case 3:
                                txt = " It was the Chief’s decision, not mine. The best I could do was to sidetrack your investigation.";
                                personImg.sprite = policman;
                                break;
                            case 4:
                                txt = " It’s over now, we have all the artifacts. Your police career is finished. Stop pointing that gun at me!";
                                personImg.sprite = detective;
                                break;
                            case 5:
                                txt = "It’s not over until I say it is. It was nice knowing you. See you in the afterlife.";
                                personImg.sprite = policman;
                                break;
                            case 6:
                                txt = "Where the heck did these dogs come from?? No. Stop. No!!?!";
                                personImg.sprite = policman;
                                break;
                            case 7:
                                txt = " You look good in handcuffs! Your colleagues will escort you to your new home for the rest of your life, JAIL! Good bye old friend.";
                                personImg.sprite = detective;
                                finished = true;
                                break;
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Moves to the next line or, once finished is set, closes the conversation. For example, pack
    /// 9 level 0 starts at nextCount 0; one Next moves to 1 and sets finished, and the next Next
    /// takes the closing branch.
    /// </summary>
    public void Next()
    {
        if (!finished)
        {
            // The counter is raised first so StoryLine looks up the new index. StoryLine must then
            // fill txt before Type, which reads txt and clears it.
            nextCount = nextCount + 1;
            StoryLine();
            Type();
        }
        else
        {
            // The exit animations play by swapping controllers, not by setting triggers, and the
            // transition object's Image is hidden straight away.
            storyTran.runtimeAnimatorController = storyTransFadeOut;
            storyTran.gameObject.GetComponent<Image>().enabled=false;
            storyPanel.runtimeAnimatorController = storyAnimDown;
            // Both counters return to their starting values before GameManeger is told the panel
            // closed.
            nextCount = 0;
            // Hides GameManeger's skip object as the conversation ends.
            GameManeger.instance.skip.SetActive(false);
            finished = false;
            // Runs before StoryPanelClosed, so when lastLevel is set, the scene wait has already
            // started by the time GameManeger handles the close.
            CloseClicked();
            GameManeger.instance.StoryPanelClosed();
            
        }
    }

    public void CloseClicked()
    {
        // Starts GameManeger's Wait coroutine with "AchivmentScene" only when lastLevel is true;
        // otherwise nothing happens. The coroutine runs on this component, so StopAllCoroutines in
        // Type, or disabling this object, also stops it.
        if (GameManeger.instance.lastLevel)
        {
            StartCoroutine(GameManeger.instance.Wait("AchivmentScene"));
        }

        
    }

}
