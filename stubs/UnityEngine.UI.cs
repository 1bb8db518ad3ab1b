// Stand-in for Unity's UI namespace (see UnityEngine.cs): the count text.
namespace UnityEngine.UI;

public class Text : Behaviour
{
	public string text;
}
