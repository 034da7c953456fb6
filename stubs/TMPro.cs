// Stand-in for TextMesh Pro: text components that only hold their text.
using UnityEngine;

namespace TMPro;

public class TMP_Text : Component { public string text = ""; }
public class TextMeshPro : TMP_Text { }
public class TextMeshProUGUI : TMP_Text { }
