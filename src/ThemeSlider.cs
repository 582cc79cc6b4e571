/*
 * Builds a horizontal carousel of theme cards and slides between them over a blended background.
 * Start creates one card per theme in theme order, so card i matches LevelThemes[i]. MoveNext and
 * MovePrev queue slide animations and a background transition on the shared AnimationManager,
 * which Update advances. A new move starts only when no animation is running.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;
using Game.Xml;
using Game.Animations;
using UnityEngine.UI;

public class ThemeSlider : MonoBehaviour
{
    IList<RectTransform> themes = new List<RectTransform>();
    /// <summary>
    /// Index of the centred card; it changes as soon as a move is queued.
    /// </summary>
    int currentIdx;
    ThemesImageManager imageMgr;
    /// <summary>
    /// Theme whose background was last shown; locked themes keep this background instead of their
    /// own. It starts at 0, matching the first theme's background set in ProcessTheme.
    /// </summary>
    int lastAvailableIdx;
    AnimationManager animMgr = new AnimationManager();

    public GameObject Container;
    public float MoveSpeed = 3f;

    public Menu SelectLevelMenu;
    public LevelGridBuilder LevelGridBuilder;
    public float TextureTransitionSpeed = 0.5f;

    void Start ()
	{
        imageMgr = GetComponent<ThemesImageManager>();

        LevelGameManager mgr = LevelGameManager.GetInstance();
        foreach (LevelTheme theme in mgr.LevelThemes)
        {
            GameObject go = Instantiate(Resources.Load(theme.prefab)) as GameObject;
            go.transform.SetParent(Container.transform);
            ProcessTheme(go, theme);
            themes.Add(go.GetComponent<RectTransform>());
        }

        // Card 0 starts centred and the rest off screen. MoveSpeed is then scaled by ScreenDiff,
        // like the card sizes.
        this.SpreadToPositions(0);

        // Fix MoveSpeed
        this.MoveSpeed *= mgr.ScreenDiff;
	}

    /// <summary>
    /// Unlocked themes, saved as available or first, show their picture. Locked themes show
    /// lockedPicture when one is named. With no sprite, the image is hidden and the question mark
    /// shown instead.
    /// </summary>
    void ProcessTheme(GameObject obj, LevelTheme theme)
    {
        LevelGameManager mgr = LevelGameManager.GetInstance();
        
        var script = obj.GetComponent<ThemeItem>();
        script.SelectLevelMenu = SelectLevelMenu;
        script.LevelGridBuilder = LevelGridBuilder;
        Image img = obj.transform.Find("Image").gameObject.GetComponent<Image>();
        Text text = obj.transform.Find("Text").gameObject.GetComponent<Text>();
        GameObject question = obj.transform.Find("Question").gameObject;

        Sprite sprite = null;

        if (Saves.IsThemeAvailable(theme.name) || LevelGameManager.GetInstance().IsFirstTheme(theme.name))
        {
            sprite = imageMgr.LoadSprite(theme.pictureResource, theme.picture);
        }
        else if (theme.lockedPicture != null && theme.lockedPicture.Length > 0)
        {
            sprite = imageMgr.LoadSprite(theme.pictureResource, theme.lockedPicture);
        }

        script.LevelTheme = theme;

        if (sprite == null)
        {
            img.enabled = false;
            question.SetActive(true);
        }
        else
        {
            question.SetActive(false);
            img.enabled = true;
            img.sprite = sprite;
        }
        text.text = theme.name;

        // Screen size fix
        RectTransform rect = script.GetComponent<RectTransform>();
        // Card size is multiplied by ScreenDiff: a 300x400 card becomes 450x600 at a factor of
        // 1.5.
        rect.sizeDelta = new Vector2(rect.rect.width * mgr.ScreenDiff,
            rect.rect.height * mgr.ScreenDiff);

        // Runs for every card, each time resetting the background to the first theme's picture
        // with a blend of 0.
        Image imgBg = this.GetComponent<Image>();
        Texture tex = imageMgr.LoadTexture(mgr.LevelThemes[0].backgroundPicture);
        imgBg.material.SetTexture("_MainTex", tex);
        imgBg.material.SetFloat("_Blend", 0f);
    }

    /// <summary>
    /// Cards before idx sit left of the screen and cards after it sit right, each offset by half
    /// the screen plus half its own width so it is just out of view. A 1080-wide screen and a
    /// 400-wide card give x = -740 or 740, while card idx sits at 0. Screen.width / 2 is integer
    /// division.
    /// </summary>
    void SpreadToPositions(int idx)
    {
        currentIdx = idx;
        for (int i = 0; i < themes.Count; i++)
        {
            Vector2 pos = Vector2.zero;
            if (i < idx)
            {
                pos.x = - (Screen.width / 2) - (themes[i].rect.width / 2f);
            }
            else if (i > idx)
            {
                pos.x = Screen.width / 2 + (themes[i].rect.width / 2f);
            }

            themes[i].anchoredPosition = pos;
        }
    }

    public void MoveNext()
    {
        // Blocks moving past the last card or starting while a slide or transition is still
        // running.
        if (currentIdx < themes.Count - 1 &&
            animMgr.RunninAnimationsCount == 0)
        {
            SlideInOutUIAnimation a = new SlideInOutUIAnimation(themes[currentIdx], SlideInOutUIAnimation.AnimationType.CENTER, SlideInOutUIAnimation.AnimationType.LEFT);
            a.Speed = MoveSpeed;
            SlideInOutUIAnimation a2 = new SlideInOutUIAnimation(themes[currentIdx+1], SlideInOutUIAnimation.AnimationType.RIGHT, SlideInOutUIAnimation.AnimationType.CENTER);
            a2.Speed = MoveSpeed;

            LevelGameManager mgr = LevelGameManager.GetInstance();
            Image img = GetComponent<Image>();
            // The blend source is the last unlocked background, so the transition starts from what
            // is on screen.
            Texture tex = imageMgr.LoadTexture(mgr.LevelThemes[lastAvailableIdx].backgroundPicture);
            img.material.SetTexture("_MainTex", tex);

            // No first-theme check is needed here, because currentIdx + 1 is never 0.
            if (Saves.IsThemeAvailable(mgr.LevelThemes[currentIdx + 1].name))
            {
                Texture tex2 = imageMgr.LoadTexture(mgr.LevelThemes[currentIdx + 1].backgroundPicture);
                img.material.SetTexture("_BlendTex", tex2);
                lastAvailableIdx = currentIdx + 1;
            }
            else
            {
                // Locked target: blending into the same texture leaves the background unchanged.
                img.material.SetTexture("_BlendTex", tex);
            }
            img.material.SetFloat("_Blend", 0f);
            
            TextureTransitionAnimation ta = new TextureTransitionAnimation(
                GetComponent<Image>());
            ta.Speed = TextureTransitionSpeed;

            animMgr.AddAnimation(a);
            animMgr.AddAnimation(a2);
            animMgr.AddAnimation(ta);
            currentIdx++;
        }
    }

    public void MovePrev()
    {
        // Mirrors MoveNext: the current card slides out to the right and the previous card enters
        // from the left.
        if (currentIdx > 0 && 
            animMgr.RunninAnimationsCount == 0)
        {
            SlideInOutUIAnimation a = new SlideInOutUIAnimation(themes[currentIdx], SlideInOutUIAnimation.AnimationType.CENTER, SlideInOutUIAnimation.AnimationType.RIGHT);
            a.Speed = MoveSpeed;
            SlideInOutUIAnimation a2 = new SlideInOutUIAnimation(themes[currentIdx-1], SlideInOutUIAnimation.AnimationType.LEFT, SlideInOutUIAnimation.AnimationType.CENTER);
            a2.Speed = MoveSpeed;

            LevelGameManager mgr = LevelGameManager.GetInstance();
            Image img = GetComponent<Image>();
            Texture tex = imageMgr.LoadTexture(mgr.LevelThemes[lastAvailableIdx].backgroundPicture);
            img.material.SetTexture("_MainTex", tex);
            // Here the target can be theme 0, so the first theme also counts as unlocked.
            if (Saves.IsThemeAvailable(mgr.LevelThemes[currentIdx - 1].name) || mgr.IsFirstTheme(mgr.LevelThemes[currentIdx - 1].name) )
            {
                Texture tex2 = imageMgr.LoadTexture(mgr.LevelThemes[currentIdx - 1].backgroundPicture);
                img.material.SetTexture("_BlendTex", tex2);
                lastAvailableIdx = currentIdx - 1;
            }
            else
            {
                img.material.SetTexture("_BlendTex", tex);
            }
            img.material.SetFloat("_Blend", 0f);
            TextureTransitionAnimation ta = new TextureTransitionAnimation(GetComponent<Image>());
            ta.Speed = TextureTransitionSpeed;
            
            animMgr.AddAnimation(ta);
            animMgr.AddAnimation(a);
            animMgr.AddAnimation(a2);
            currentIdx--;
        }
    }

    void Update()
    {
        // Advances the queued slides and transitions; the move guards depend on its running count.
        animMgr.Update();
    }
}
