/// <summary>
/// The app's process state: the in-level UI records its state here.
/// </summary>
public class ProcessController
{
    public enum UiState
    {
        Gaming,
        Pause,
        Succeed,
        Failed,
    }

    public static UiState curUiState = UiState.Gaming;
}
