/*
 * Animates a UI Text from one number to another with LeanTween. SetCount stores the range,
 * duration and format. StartCount cancels any running tween and starts a new one that passes each
 * value to SetValue(float), which writes it as money or as a whole number.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class CountText : MonoBehaviour {
    private Text text;

    float form;
    float to;
    float time;
    int tweenId;
    bool isMoney;
    bool costSign;
    // Use this for initialization
    void Awake () {
        text = GetComponent<Text>();
	}
     public void SetCount(float _form, float _to,float _time,bool _isMoney = false,bool _costSign = false)
    {
        form = _form;
        to = _to;
        time = _time;
        isMoney = _isMoney;
        costSign = _costSign;
    }

    public void StartCount()
    {
        if(LeanTween.isTweening(tweenId) == true){
            LeanTween.cancel(tweenId);
        }
        // Keeping the id lets the next StartCount stop this tween before it starts another.
        tweenId = LeanTween.value(gameObject, SetValue,form, to, time).id;
    }

    public void SetValue(float _value)
    {
      
        if (isMoney == true){
            if (costSign == false){
                text.text = FormatUtils.FormatCostNoSign(_value);
            }
            else{
                text.text = "$" + FormatUtils.FormatCostNoSign(_value);
            }
        }
        else{
            // The cast truncates toward zero, so 3.9 shows as 3.
            text.text = ((int)_value).ToString();
        }
    }

    public void SetValue(string _value)
    {
        text.text = _value;

    }
    public void SetValue(int _value)
    {
        text.text = _value.ToString();

    }
     public void SetValue(double _value)
    {
        text.text = ((int)_value).ToString();

    }




}
