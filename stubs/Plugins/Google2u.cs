// Stand-in for the Google2u plug-in's interfaces, which the game's generated tables implement.
namespace Google2u
{
	public interface IGoogle2uDB { }
}
