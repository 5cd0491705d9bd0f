/*
 * Drives the title menu. Start registers for Escape, fits the layout, and loads the music and
 * effect switches from PlayerPrefs into Exchange and the button sprites. It also starts the
 * pulsing start button and shows the banner with the rest-panel callback. The start handler plays
 * a short bounce and then loads the home scene; Escape opens the exit panel, whose quit reply ends
 * the app.
 */
using UnityEngine;
using DG.Tweening;

public class PanelMenu : MonoBehaviour
{

    public GameObject panelExitInstantiate;

    public GameObject bgSound;

    public GameObject effectSound;

    public GameObject start;

    public GameObject bg;

    public GameObject role1;

    public GameObject role2;

    // Use this for initialization
    void Start()
    {

        setCurrentGO();

        UIAlignment();

        init();

        GameObject android = GameObject.FindGameObjectWithTag("Android");

        // Tells the Android bridge object that the home screen is showing; PanelHome sends MAP
        // instead.
        android.SendMessage("UTAshowTableScreen", TableScreenEnum.HOME);

        ADControl.getInstance().IsCanShowRest = true;

        ADControl.getInstance().showBanner(ADALIGN.TOP);


        // Removed in onStart before the scene changes.
        ADControl.getInstance().PanelRestShowCallBack += onPanelRestShow;

    }

    /// <summary>
    /// Same rest-panel flow as PanelHome: the banner stays hidden and rest panels stay blocked
    /// until the xiuxi panel replies quit.
    /// </summary>
    private void onPanelRestShow()
    {
        ADControl.getInstance().hideBanner(true);

        ADControl.getInstance().IsCanShowRest = false;

        ADControl.getInstance().IsShow = true;

        GameObject panelExit = Instantiate(panelExitInstantiate) as GameObject;

        panelExit.GetComponent<PanelExit>().initDelegate("xiuxi", (paras) =>
        {

            ADControl.getInstance().IsShow = false;

            if (paras.Equals("quit"))
            {

                ADControl.getInstance().showBanner(ADALIGN.TOP);

                ADControl.getInstance().IsCanShowRest = true;

                Destroy(panelExit);

            }

        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reached through keyMonitor's SendMessage, so the name must stay onKeyCode.
    /// </summary>
    private void onKeyCode(KeyCode kc)
    {
        if (kc == KeyCode.Escape)
        {
            onQuit();
        }
    }

    private void setCurrentGO()
    {
        keyMonitor.getInstance().CurrentReceiver = gameObject;
    }

    private void UIAlignment()
    {

        // The wide case stretches the background vertically, scales role1 uniformly, and scales
        // the start button's y while resetting x and z to 0; getOnly 0.8 moves y from -2 to -1.6.
        // Otherwise only role2's anchor x offset is scaled.
        if (UIadaptation.getXY().x >= UIadaptation.getXY().y)
        {

            bg.transform.localScale = new Vector3(1, UIadaptation.getOnly(), 1);

            role1.transform.localScale = new Vector3(UIadaptation.getOnly(), UIadaptation.getOnly(), 1);

            start.transform.localPosition = new Vector3(0, start.transform.localPosition.y * UIadaptation.getOnly(), 0);

        }
        else
        {
            role2.transform.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(role2.transform.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels.x * UIadaptation.getOnly(), role2.transform.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels.y);
        }
    }

    private void init()
    {

        ADControl.getInstance().initNative();

        // An endless 1.1x pulse, which onStart kills.
        start.transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 1).SetLoops(-1, LoopType.Yoyo);

        // -1 means nothing was ever stored, so music defaults to on and 1 is saved; a stored value
        // other than 1 counts as off below.
        if (PlayerPrefs.GetInt("bgSound", -1) == -1)
        {
            PlayerPrefs.SetInt("bgSound", 1);

            Exchange.bgSound = 1;
        }
        else
        {
            Exchange.bgSound = PlayerPrefs.GetInt("bgSound", -1);
        }

        if (Exchange.bgSound == 1)
        {

            AudioManagerScript.getInstance().playBG(true);

            bgSound.GetComponent<tk2dSprite>().SetSprite("ck_button_music");
        }
        else
        {

            AudioManagerScript.getInstance().playBG(false);

            bgSound.GetComponent<tk2dSprite>().SetSprite("ck_button_music_mute");
        }

        // With effects on, common effect 1 plays and effect 2, the one PanelHome starts, is
        // stopped.
        if (PlayerPrefs.GetInt("effectSound", -1) == -1)
        {
            PlayerPrefs.SetInt("effectSound", 1);

            Exchange.effectSound = 1;
        }
        else
        {
            Exchange.effectSound = PlayerPrefs.GetInt("effectSound", -1);
        }

        if (Exchange.effectSound == 1)
        {

            effectSound.GetComponent<tk2dSprite>().SetSprite("ck_button_effect");

            AudioManagerScript.getInstance().playEffectCommon(1);

            AudioManagerScript.getInstance().stopEffectCommon(2);

        }
        else
        {

            effectSound.GetComponent<tk2dSprite>().SetSprite("ck_button_effect_mute");
        }
    }

    /// <summary>
    /// Flips the music switch (1 becomes 0 and anything else becomes 1), then saves it, starts or
    /// stops the music and swaps the sprite; the click sound plays before the switch.
    /// </summary>
    private void onButtonBg()
    {

        AudioManagerScript.getInstance().playButton();

        if (Exchange.bgSound == 1)
        {
            Exchange.bgSound = 0;
        }
        else
        {
            Exchange.bgSound = 1;
        }

        if (Exchange.bgSound == 1)
        {
            PlayerPrefs.SetInt("bgSound", 1);

            AudioManagerScript.getInstance().playBG(true);

            bgSound.GetComponent<tk2dSprite>().SetSprite("ck_button_music");
        }
        else
        {
            PlayerPrefs.SetInt("bgSound", 0);

            AudioManagerScript.getInstance().playBG(false);

            bgSound.GetComponent<tk2dSprite>().SetSprite("ck_button_music_mute");
        }
    }

    /// <summary>
    /// Effect 1 is stopped before the switch goes to 0 and started after it goes to 1; the saved
    /// value and the sprite follow the new state.
    /// </summary>
    private void onButtonEffect()
    {

        AudioManagerScript.getInstance().playButton();

        if (Exchange.effectSound == 1)
        {

            AudioManagerScript.getInstance().stopEffectCommon(1);

            Exchange.effectSound = 0;
        }
        else
        {
            Exchange.effectSound = 1;

            AudioManagerScript.getInstance().playEffectCommon(1);
        }

        if (Exchange.effectSound == 1)
        {

            PlayerPrefs.SetInt("effectSound", 1);

            effectSound.GetComponent<tk2dSprite>().SetSprite("ck_button_effect");

        }
        else
        {

            PlayerPrefs.SetInt("effectSound", 0);

            effectSound.GetComponent<tk2dSprite>().SetSprite("ck_button_effect_mute");
        }
    }

    private static TweenCallback eb;

    private void onStart()
    {

        ADControl.getInstance().PanelRestShowCallBack -= onPanelRestShow;

        // DOKill(false) stops the pulse where it is without completing it, so the bounce starts
        // from the current scale.
        start.transform.DOKill(false);

        float scale = start.transform.localScale.x;

        // Two yoyo loops of 0.1 s go up 10 percent and back before home loads; for example, 1.05
        // goes to 1.155 and back.
        start.transform.DOScale(new Vector3(scale * 1.1f, scale * 1.1f, 1f), 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(
            () =>
            {
                Application.LoadLevel("home");
            });

        AudioManagerScript.getInstance().playButton();

        // Disabling the collider stops repeat clicks from starting a second transition.
        start.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Opens the exit panel in tuichu mode with the banner hidden; close restores the banner and
    /// rest panels and destroys the panel, and quit ends the app.
    /// </summary>
    private void onQuit()
    {

        AudioManagerScript.getInstance().playButton();

        ADControl.getInstance().hideBanner(true);

        ADControl.getInstance().IsCanShowRest = false;

        ADControl.getInstance().IsShow = true;

        GameObject panelExit = Instantiate(panelExitInstantiate) as GameObject;

        panelExit.GetComponent<PanelExit>().initDelegate("tuichu", (paras) =>
        {

            ADControl.getInstance().IsShow = false;

            if (paras.Equals("close"))
            {

                ADControl.getInstance().showBanner(ADALIGN.TOP);

                ADControl.getInstance().IsCanShowRest = true;

                Destroy(panelExit);

            }
            else if (paras.Equals("quit"))
            {

                Application.Quit();

            }

        });

    }
}
