// Stand-in for the Google2u plug-in's interfaces, which the game's generated tables and their rows implement.
namespace Google2u
{
	public interface IGoogle2uDB { }

	public interface IGoogle2uRow { }
}
