/// <summary>
/// Something WelrinorUpdateManager updates at its own interval instead of every frame.
/// </summary>
public interface IUpdate
{
	void WelrinorUpdate();
}
