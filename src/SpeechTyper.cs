/*
 * Reveals a string in a UI Text one character at a time by calling Invoke on its own typing method
 * by name. The TypeSpeech overloads take literal text or a GameText language ID, set the
 * per-character delay and an optional completion callback, then call StartType, which resets state
 * and types the first character at once. Pause, resume and cancel work by cancelling the pending
 * invoke and then either flipping the paused flag or resetting the position.
 */
using UnityEngine;

public class SpeechTyper : MonoBehaviour {

    public UnityEngine.UI.Text Target ;

    public int defaultSpeechId;
    public bool hasDefaultSpeech;

    float timePerWord;
    string speech;
    int typeCount;
    bool paused;

    public delegate void DispatchCallback();

    DispatchCallback onComplete;


    void Awake(){
        if(Target == null){
            Target = GetComponent<UnityEngine.UI.Text>();
        }
    }

    void Start(){
      // The default speech is looked up only when it is enabled and its ID is nonzero.
      if(hasDefaultSpeech && defaultSpeechId != 0)
            TypeSpeech (GameText.getInstance().langMap[defaultSpeechId], 1f);
    }


    public void TypeSpeech(string _speech , float _totalTime = 1f , DispatchCallback _onComplete = null ){

        if(IsInvoking("typing"))
            CancelInvoke("typing");

        Target.text = string.Empty;
        speech = _speech;
        // The total time is spread over the characters, so 1 second for 20 characters gives 0.05
        // seconds each; speech must be non-empty because typing reads its first character.
        timePerWord = _totalTime/speech.Length;

        // Passing a null callback keeps the one set by an earlier call rather than clearing it.
        if(_onComplete != null)
            onComplete =_onComplete ;

        StartType();
    }

    public void TypeSpeech(int textId , float _totalTime , DispatchCallback _onComplete = null ){

        if(IsInvoking("typing"))
            CancelInvoke("typing");

        Target.text = string.Empty;
        speech = GameText.getInstance().langMap[textId];
        timePerWord = _totalTime/speech.Length;

        if(_onComplete != null)
            onComplete =_onComplete ;

        StartType();
    }

    public void TypeSpeech_timePerWord(string _speech , float _timePerWord , DispatchCallback _onComplete = null ){

        if(IsInvoking("typing"))
            CancelInvoke("typing");

        speech = _speech;
        timePerWord = _timePerWord;

        if(_onComplete != null)
            onComplete =_onComplete ;

        StartType();
    }

    public void TypeSpeech_timePerWord(int textId , float _timePerWord , DispatchCallback _onComplete = null ){

        if(IsInvoking("typing"))
            CancelInvoke("typing");

        speech = GameText.getInstance().langMap[textId];;
        timePerWord = _timePerWord;

        if(_onComplete != null)
            onComplete =_onComplete ;

        StartType();
    }

    public void ClearText(){
        if(IsInvoking("typing"))
            CancelInvoke("typing");
        Target.text = string.Empty;
    }

    public void StartType(){
        typeCount = 0;
        paused = false;
        Target.text = string.Empty;
        typing();
    }

    public void PauseType(){
        paused = true;
        if(IsInvoking("typing"))
            CancelInvoke("typing");
        
    }

    public void ResumeType(){
        paused = false;
        typing();
    }

    public void CancelType(){
        paused = true;
        typeCount = 0;
        if(IsInvoking("typing"))
            CancelInvoke("typing");
    }

    void typing(){
        // The next step is scheduled before this character is appended, then cancelled below when
        // paused or finished; renaming this method breaks every string-based Invoke that names it.
        Invoke("typing",timePerWord);
        char charer = speech.ToCharArray()[typeCount];
        string nnn = charer.ToString();
        // A backtick in the source text becomes a line break.
        if(charer=='`') nnn = "\n";
        Target.text += nnn;
        typeCount++;

        if(paused)
            CancelInvoke("typing");

        if(typeCount >= speech.ToCharArray().Length){
            CancelInvoke("typing");
            if(onComplete!=null){
                onComplete();
            }
        }
    }

}
