// Stand-in for Unity's UI input field: the type only, as nothing reads or writes it yet.
namespace UnityEngine.UI
{
	public class InputField : Selectable { }
}
