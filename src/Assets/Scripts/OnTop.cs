using UnityEngine;
using TMPro;

public class OnTop : MonoBehaviour
{
    public TextMeshProUGUI textMeshPro;

    void Start()
    {
        // Get the TextMeshProUGUI component attached to this GameObject
        textMeshPro = GetComponent<TextMeshProUGUI>();

        // This changes the whole canvas the text is on, not just this text.
        textMeshPro.canvas.sortingLayerName = "UI";
        textMeshPro.canvas.sortingOrder = 9999;

    }
}
