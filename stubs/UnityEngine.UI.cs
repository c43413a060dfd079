// Stand-in for the Unity engine's UI: a Text holds the string that the screen shows.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text = "";
}
