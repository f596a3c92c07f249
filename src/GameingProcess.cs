/// <summary>
/// The level process: joins GameingController and GameingUIController; EndProcess leaves the level.
/// </summary>
public class GameingProcess
{
    protected BearMainController m_bearMainController;
    protected GameingController m_gameingController;
    protected GameingUIController m_gameingUIController;

    internal GameingController m_gameingControllerMemory
    {
        get { return m_gameingController; }
    }

    internal GameingUIController m_gameingUIControllerMemory
    {
        get { return m_gameingUIController; }
    }

    public GameingProcess(BearMainController bearMainController)
    {
        m_bearMainController = bearMainController;
        m_gameingController = bearMainController.GameingControllerMemory;
        m_gameingUIController = bearMainController.m_gameingUIController;

        // The run record first: the hero and the UI read it
        GameingCacheController.Instance.Initlization();
        m_gameingController.Initlization(this);
        m_gameingUIController.Initialization(this);
    }

    //结束本关 (GameEnd has run): 2 plays the level GameBean now names, 1 goes to the level list
    internal void EndProcess()
    {
        m_bearMainController.EndLevel(BearMainController.isFirstInGame == 2);
        if (BearMainController.isFirstInGame != 2)
        {
            m_bearMainController.InitLoadingUI();
        }
    }
}
