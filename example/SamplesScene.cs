// The host's part: the TextMeshPro samples, the dropdown sample and two validated input fields.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class SamplesScene
{
    public static void Build()
    {
        var canvas = Make("Canvas");
        var sample = Make("DropdownSample", canvas.transform).AddComponent<DropdownSample>();
        var text = Make("Text", sample.transform, new Vector3(0, 100, 0)).AddComponent<TextMeshProUGUI>();
        var plain = Make("Dropdown", sample.transform, new Vector3(-100, 0, 0)).AddComponent<TMP_Dropdown>();
        var withPlaceholder = Make("DropdownWithPlaceholder", sample.transform, new Vector3(100, 0, 0)).AddComponent<TMP_Dropdown>();
        withPlaceholder.value = -1;
        sample.Set("text", text).Set("dropdownWithoutPlaceholder", plain).Set("dropdownWithPlaceholder", withPlaceholder);
        Make("Submit", sample.transform, new Vector3(0, -60, 0)).AddComponent<Button>().onClick.AddListener(sample.OnButtonClick);

        Make("Digits", canvas.transform, new Vector3(0, -150, 0)).AddComponent<TMP_InputField>().inputValidator =
            ScriptableObject.CreateInstance<TMP_DigitValidator>();
        Make("Phone", canvas.transform, new Vector3(0, -200, 0)).AddComponent<TMP_InputField>().inputValidator =
            ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
    }
}
