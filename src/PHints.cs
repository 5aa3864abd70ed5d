/*
 * Shows short in-car hint lines in a fading panel while ShowHints is on. Two coroutine handles
 * drive a loop: the idle timer waits 1 to 7 seconds, then shows a general hint. The display
 * coroutine sets the label, keeps it up about 3.5 seconds, and hands back to the idle timer.
 * Collision, parked and powerup events call the public ShowHint methods to cut the idle wait
 * short. While a hint is on screen, new requests are dropped, not queued. Every NAME_STRING marker
 * in the chosen line is swapped for a first name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PHints : GuiALRORIO<PHints> {
    /// <summary>
    /// NAME_STRING is a marker inside hint lines that GetHint replaces with a name.
    /// </summary>
    const string NAME_STRING = "#N#",
                 PROMOTION = "SoltaLix.com";

    /// <summary>
    /// Handle for the idle wait that leads to the next general hint.
    /// </summary>
    BC _bcShowAllHintAfterTime;
    /// <summary>
    /// Handle for the hint that is on screen now; while it runs, ShowHint refuses new hints.
    /// </summary>
    BCAdvanced _bcShowHint;
    [SerializeField]
    UILabel _hintLabel;
    bool _showHints;

    readonly string[] _hintsCollision = {"Whoops.", "I shouldn’t have hit that.", "Tis but a scratch!", "I don’t like " + NAME_STRING + " anyway.", NAME_STRING + " totally deserved it.", "They drove into me!", "Who drives those anyway!?", "That’s gunna cost me.", "Oh thank god, it's only " + NAME_STRING + "'s car!", "I refuse to pay for what just happened.", "It's not even noticable.", "I very much need sleep.", "I think I might puke.", "Boop.", "I think I just ran over a deer. I'm calling it " + NAME_STRING + ".", "I think I just ran over a squirrel. RIP little dude.", "BADGER NOOOOO!", "Thanks Obama!", "I didn't even want to come!", "Blame " + PROMOTION, "That's going to leave a dent!", "Dented!", "Ahh, shucks!", "Did anybody see that?", "Umm.", "NOPE.", "Shhh!", "La la la OH!", "Never happened.", "DENIED!", "I'll blame my sister.", "Not mine!", "I'll blame " + NAME_STRING + "!", "There goes my savings!", "OH there's going to be consequences.", "SUCK A DUCK!", "EAT A DUCK!", "SUCK A BALLOON!", "SON OF A... female dog.", "SO MANY DENTS!", "YOU'RE SUCH A... dentist.", "It only hurts in like... five places.", "PAIN IN THE MEMBRANE!", "OWWIES.", "I might need to call an ambulance."},
                          _hintsGeneral = { PROMOTION, PROMOTION + " is awesome!", PROMOTION + " is epic!", "Fun fun fun!", "I hate camping!", "I love camping!", "I don't mind camping!", "Bleh, camping!", "Oh look a tree!", "TREEEEEES!", "SO MANY TREES!", "GREEEEEENN!", "Leaf... leaf... leaf... BRANCH!", "Is that a deer?! Oh wait, no, it's a van.", "Is that a squirrel?!", "Is that a rabbit?!", "Is that a zombie?!", "Thanks for playing!", "Don't forget to rate the game!", "I probably shouldn’t hit things.", "I should avoid stuff.", "Don’t hit that! Please don’t hit that.", "I'm almost sober...", NAME_STRING + " thinks I'm drunk. Pffft.", "Am I almost sober?", "I think I'm almost sober...", "Is that a tree or a person?", "There is a bush over there...", "This reminds me of that game on " + PROMOTION + "!", "I wonder if " + NAME_STRING + " would mind if I hit into their car.", "If there has ever been a time to not drink, it's now.", "Burping is funny.", "Don't drink and drive!", "This is totally illegal!", "I should NOT be doing this!", "I'm SUCH an idiot!", "There is a chance I could get a DUI for this!", NAME_STRING + " was right, I shouldn't be driving.", "Why did everyone buy the exact same truck?", "My steering wheel is very low poly.", "Best not go on the main road.", "WHERE ARE MY HANDS!?", "Why can I see my own wheels!?", "I'm INVISIBLE!", "GUIDE ME, FLOATING ARROW!", "The parking space is glowing green!", "Show me the way, green box!", "Zzzzzz", "I need nachos!"},
                          _hintsParked = {"Aww yeah!", "Boom!", "I… can’t believe I actually did that!", "Go me!", "Yay!", NAME_STRING + " was wrong, I can drive!", NAME_STRING + ", I told you I could!", "Suck on that, parking space!", "Woop!", "Like a glove!", "Somebody stop me!", "I should call " + NAME_STRING + " and tell them I made it.", "Right in the big black box!", "Grab a napkin, you've just been served!", "Somebody call MENSA, because that was genius!", "Cool... whip."},
                          _hintsPowerup = {"Where did that sound come from?", "Ooohh!", "Ahhh!", "I think that did something!", "FLOATING CUUUUBBBEE!", "I hit a cube ghost!", "POWER!", "I HAVE THE POWER!", "Bu-da-duh-da-duuuhhh", "Cool cool cool."},
                          _names = { "Nick", "John", "Domm", "Harry", "Jerry", "Carol", "Dave", "Bob", "Eric", "Gabby", "Hannah", "David", "Simon", "Andy" };

    /// <summary>
    /// Turning hints on starts the idle timer. Turning them off only stops that timer and leaves a
    /// hint already on screen running.
    /// </summary>
    public bool ShowHints {
        get { return _showHints; }
        set {
            _showHints = value;
            if (_showHints)
                ShowHintGeneralAfterTime();
            else if (_bcShowAllHintAfterTime.BcIsRunning())
                _bcShowAllHintAfterTime.Stop();
        }
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so the wait is a whole number of
    /// seconds from 1 to 7.
    /// </summary>
    void ShowHintGeneralAfterTime() { BCManager.Begin(ref _bcShowAllHintAfterTime, CR_ShowGeneralHintAfterWhile(Random.Range(1, 8)), this, "Show Hint"); }

    public void ShowHintGeneral() {
        ShowHint(_hintsGeneral);
    }
    public void ShowHintCollision() {
        ShowHint(_hintsCollision);
    }
    public void ShowHintParked() {
        ShowHint(_hintsParked);
    }
    public void ShowHintPowerup() {
        ShowHint(_hintsPowerup);
    }

    /// <summary>
    /// Any event hint cancels the pending idle timer, so a general hint cannot follow it straight
    /// away.
    /// </summary>
    void ShowHint(IEnumerable<string> hintList) {
        if (!ShowHints || _bcShowHint.BcIsRunning())
            return;
        if (_bcShowAllHintAfterTime.BcIsRunning())
            _bcShowAllHintAfterTime.Stop();
        // ShowHintGeneralAfterTime is passed as a callback, so once this hint ends the cycle can
        // return to another 1–7 second wait.
        BCManager.Begin(ref _bcShowHint, CR_ShowHint(GetHint(hintList)), this, ShowHintGeneralAfterTime, null, "Show Hint");
    }

    IEnumerator CR_ShowGeneralHintAfterWhile(int range) {
        yield return new WaitForSeconds(range);
        ShowHintGeneral();
    }

    /// <summary>
    /// Total time is 0.2 s fade in, 3 s hold, 0.2 s fade out, then 0.5 s of blank gap before the
    /// coroutine ends.
    /// </summary>
    IEnumerator CR_ShowHint(string hintText) {
        _hintLabel.text = hintText;
        PT.FadePanelIn(0.2f);
        yield return new WaitForSeconds(3f);
        PT.FadePanelOut(0.2f);
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// The line comes from Rand(). String.Replace swaps every marker in it for the same name,
    /// picked by index from 0 to _names.Length - 1.
    /// </summary>
    string GetHint(IEnumerable<string> hints) {
        return hints.Rand()
                    .Replace(NAME_STRING, _names[Random.Range(0, _names.Length)]);
    }
}
