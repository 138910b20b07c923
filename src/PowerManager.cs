/*
 * Tracks a special-move energy meter. init runs on SceneManager.onInitialized: it syncs the GUI
 * bar and the full-energy particle from ZplaySet, and hides the bar when the player has no
 * special. addPower fills the meter up to maxPower and shows the particle at full. A double click
 * at full energy during Playing spends all of it, starts special mode and raises onSpecial.
 */
using UnityEngine;
using BBBInput;
using BBBLevel;
using BBBManager;
using BBB.Audio;
using BBB.IntegrationPlugin;

public class PowerManager : MonoBehaviour
{

    public delegate void OnSpecialUsed();
    public static event OnSpecialUsed onSpecial;

    private GooglePlayIntegration intergrate;

    public UISprite powerbar;
    public int maxPower = 60;
    public int currentPower;

    public GameObject PowerGraphic;
    public GameObject specialOverlay;
	public AudioClip specialSound;

    public float clickGap = 0.5f;
    public int clickCount;

    void OnEnable()
    {
        SceneManager.onInitialized += init;
        InputManager.onDoubleClicked += doubleClick;
    }

    void OnDisable()
    {
        SceneManager.onInitialized -= init;
        InputManager.onDoubleClicked -= doubleClick;
    }

    void Start()
    {
        GameManager.ZpowerMan = this;
        intergrate = BBBSingleton.instance.GetComponent<GooglePlayIntegration>();
    }

    public void init()
    {
        // The cast to float comes first because integer division would give 0 for any value below
        // maxPower, such as 30/60.
        GameManager.ZguiMan.powerbar.value = (float)currentPower / maxPower;
        PowerGraphic = GameManager.ZplaySet.FullEnergyParticle;

        // ini partikel
        if (currentPower >= maxPower)
        {
            currentPower = maxPower;
            PowerGraphic.SetActive(true);
        }

		specialSound = GameManager.ZplaySet.SpecialSound;

		if(!GameManager.ZplayMan.useSpecial)
		{
			GameManager.ZguiMan.powerbar.gameObject.SetActive(false);
		}
    }

    void doubleClick(Vector2 clickPost)
    {
        // Fires only at exactly maxPower; addPower clamps to maxPower.
        if (currentPower == maxPower)
        {
            if (SceneManager.GameState == GameManager.gameState.Playing)
            {
                GameManager.ZplayMan.specialMode(true);
                if (PowerGraphic != null)
                {
                    PowerGraphic.SetActive(false);
                }
                addPower(-maxPower);

                if (onSpecial != null)
                {
                    onSpecial();
                    // This call sits inside the listener check, so the achievement is recorded
                    // only when onSpecial has subscribers.
                    intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.SkillsUsed);
                }

            }
        }
    }

    /// <summary>
    /// Applies only when useSpecial is on. With maxPower 60, starting from 50, addPower(15) gives
    /// 65, which is clamped to 60, shows the graphic and sets the bar to 1.0. doubleClick passes
    /// -60, which takes 60 back to 0.
    /// </summary>
    public void addPower(int powerCount)
    {
        if (GameManager.ZplayMan.useSpecial)
        {
            currentPower += powerCount;

            if (currentPower >= maxPower)
            {
                currentPower = maxPower;
                if (PowerGraphic != null)
                {
                    PowerGraphic.SetActive(true);
                }
            }
            GameManager.ZguiMan.powerbar.value = (float)currentPower / maxPower;
        }
    }

}
