/*
 * Shows a product name in a popup box: Setup fills the label, OnClick reveals the box with a
 * grow-from-zero scale tween, and OnRelease hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class StorageItem : MonoBehaviour
    {  
        public RectTransform productNameBox;
        public Text productNameLabel;

        private bool isShowBox;

        public void Setup(string name)
        {
            productNameLabel.text = name;
        }

        public void OnClick()
        {
            isShowBox = true;
            productNameBox.gameObject.SetActive(true);
            // Cancelling first stops any tween still running from an earlier click, so each click
            // restarts the grow from zero.
            LeanTween.cancel(productNameBox.gameObject);
            LeanTween.scale(productNameBox, Vector3.one, 0.3f).setFrom(Vector3.zero);
        }

        public void OnRelease()
        {
            isShowBox = false;
            productNameBox.gameObject.SetActive(false);
            LeanTween.cancel(productNameBox.gameObject);
        }
    }
}
