/// <summary>
/// A screen panel that Game initialises once and then shows or hides.
/// </summary>
public interface IUIManager
{
    void Init();
    void Show();
    void Hide();
}
