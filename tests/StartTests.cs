// Jobs 1, 2, 3, 16, 17, 19, 21 and DynamicGridLayout (20) through the player's scenes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{

    [Fact]
    public void LoadingOpensIntroAfterThreeSecondsThenMenuAndKeepsOneSetOfLoaders()
    {
        // Loading switches at three seconds: it is still Loading at 2.8 and Intro after 0.2 more.
        Start("wait 2.8");
        Assert.Equal("Loading", Scene);
        Do("wait 0.2");
        Assert.Equal("Intro", Scene);
        // The persistent root is kept to check that reloading Loading does not leave a second one.
        GameObject root = Find("Persistent");
        Do("click Done");
        // Loading is reloaded directly. Since the intro is now done, it must lead to Menu.
        SceneManager.LoadScene(GameConstants.GetSceneName(GameConstants.Scene.LOADING));
        Do("wait 2.8");
        Assert.Equal("Loading", Scene);
        // Only the first Persistent root remains, with its five components, so the reloaded
        // scene's copy is not kept.
        Assert.Equal(new[] { root }, Host.Roots.Where(g => g.name == "Persistent"));
        Assert.Equal(5, root.GetComponents<MonoBehaviour>().Length);
        Do("wait 0.2");
        Assert.Equal("Menu", Scene);
        Assert.Contains("\"Fit im Betrieb\"", Screen);
    }

    [Fact]
    public void IntroGapsSendProfileMarkIntroDoneAndOpenMenu()
    {
        // Choosing options 1 to 3 fills the cloze sentence. The intro counts as done only after
        // Done.
        Start("wait 3", "select Gap0 1", "select Gap1 2", "select Gap2 3");
        Assert.Contains("Ich habe ein Studium, arbeite im Bereich Industrie und mein Betrieb hat 250 oder mehr", Screen);
        Assert.False(GameProgress.IntroDone);
        Do("click Done");
        var e = UnityEngine.Analytics.Analytics.Events.Single(x => x.Key == "Profile").Value;
        // The Profile event carries the chosen texts, one per gap in gap order.
        Assert.Equal(new object[] { "ein Studium", "Industrie", "250 oder mehr" }, new[] { e["Education"], e["Sector"], e["CompanySize"] });
        Assert.True(GameProgress.IntroDone);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void IntroGapWithoutOptionsLogsAndUnknownKeysStayVisible()
    {
        Start();
        StringLoader s = UnityEngine.Object.FindObjectOfType<StringLoader>();
        // Gap 1 gets no options in the new file, and _intro_title is missing from it. Clearing
        // _initialized lets the replaced file take effect, as the checks below show.
        Host.Set(s, "_file", new TextAsset("_introCloze,{0}|{1}|{2}\n_introGap0_option0,A\n_introGap2_option0,C"));
        Host.Set(s, "_initialized", false);
        Do("wait 3");
        // Gap 1 with no options logs, stays empty and fills its placeholder with nothing, giving
        // "A||C".
        Assert.Contains("No options.", Log.ToString());
        Assert.Empty(Find("Gap1").GetComponent<Dropdown>().options);
        Assert.Contains("Cloze \"A||C\"", Screen);
        // A key missing from the file is shown as the key itself.
        Assert.Contains("Title \"_intro_title\"", Screen);
        Assert.Equal(" _Unknown ", StringLoader.GetString(" _Unknown "));
    }

    [Fact]
    public void MenuButtonsOpenTheirScreensAndBackReturnsAndStarTotalIsShown()
    {
        Environment.SetEnvironmentVariable("STUB_WEB_BASE", "http://127.0.0.1:1");
        StartAtMenu();
        // Each button is named after its scene with the spaces removed.
        foreach (string scene in new[] { "Quiz Menu", "Map", "Tools", "Trophies", "Settings", "Help", "Info" })
        {
            Do("click " + scene.Replace(" ", ""));
            Assert.Equal(scene, Scene);
            // The map's trophy popup covers Back; closing it opens the page, closing that leads back.
            Do(scene == "Map" ? new[] { "click Cancel", "close" } : new[] { "click Back" });
            Assert.Equal("Menu", Scene);
        }
        // The star total on the menu is taken again when the menu is re-entered, here through Help
        // and Back.
        GameProgress.SetStars(0, 2);
        Do("click Help", "click Back");
        Assert.Contains("Stars \"2\"", Screen);
    }

    [Fact]
    public void SceneIndexOutOfRangeLogsAndLoadsNothing()
    {
        StartAtMenu();
        // A NONE scene has the empty name and loads nothing, without an error. A negative index
        // logs instead, and the scene stays Menu.
        Find("Help").GetComponent<LoadSceneButton>().SetScene(GameConstants.Scene.NONE);
        Do("click Help");
        Assert.DoesNotContain("Error", Log.ToString());
        Host.Set(Find("Info").GetComponent<LoadSceneButton>(), "_scene", -1);
        Do("click Info");
        Assert.Contains("Invalid scene index.", Log.ToString());
        Assert.Equal("", GameConstants.GetSceneName(GameConstants.Scene.NONE));
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void InfoShowsVersionAndItsLinkOpensTheAddress()
    {
        StartAtMenu();
        Do("click Info");
        Assert.Contains("Version " + Application.version + ".", Screen);
        // The first click lands one character before the link and the second on its last
        // character. Only the second opens a URL, so exactly one OpenURL is logged.
        Do("click InfoText " + (Link("InfoText", 1) - 1), "click InfoText " + Link("InfoText", 2));
        Assert.Single(Regex.Matches(Log.ToString(), "OpenURL"));
        Assert.Contains("OpenURL https://www.example.org/impressum", Log.ToString());
        Assert.DoesNotContain("Error", Log.ToString());
        Do("click Back", "click Help");
        Do("click HelpText " + Link("HelpText", 1));
        Assert.Contains("OpenURL https://www.example.org/hilfe", Log.ToString());
    }

    // The first or last character of the text's link, from show's [link a-b].
    private int Link(string name, int end) => int.Parse(Regex.Match(Screen, name + @" .*\[link (\d+)-(\d+)\]").Groups[end].Value);

    [Fact]
    public void ProgressIsSavedAndReadBackAtTheNextStart()
    {
        StartAtMenu();
        string file = Path.Combine(DataPath, GameConstants.SaveFileName);
        // The save file exists on reaching the menu, before any progress changes.
        Assert.True(File.Exists(file));
        GameProgress.SetStars(1, 3);
        Restart("wait 3");
        Assert.Equal("Menu", Scene);
        Assert.Contains("Stars \"3\"", Screen);
        Assert.Equal(3, GameProgress.Stars[1]);
        // A broken save gives fresh progress, so the next start goes to Intro instead of Menu.
        File.WriteAllText(file, "broken");
        Restart("wait 3");
        Assert.Contains("File progress.sav cannot be deserialized.", Log.ToString());
        Assert.Equal("Intro", Scene);
    }

    /// <summary>
    /// Reads the scheme colour from a colour element's private field.
    /// </summary>
    private static Color Of(Component c) => Host.Get<ColorScheme>(c, "_colorScheme").color;

    [Fact]
    public void ColourElementsTakeTheirSchemeAndButtonsShowDownWhilePressedOrHovered()
    {
        Start("wait 3");
        // Calling Host.Click directly leaves time to change the background's alpha before the
        // colour elements apply their scheme.
        Host.Click(Find("Done")); // the menu is built, its Starts not run yet
        Image bg = Find("Background").GetComponent<Image>();
        bg.color = new Color(0, 0, 0, 0.5f);
        Do("wait 0");
        Color c = Of(bg.GetComponent<ColorImageElement>());
        // The image takes the scheme's RGB but keeps its own alpha of 0.5.
        Assert.Equal(new Color(c.r, c.g, c.b, 0.5f), bg.color);
        Camera cam = Find("Camera").GetComponent<Camera>();
        c = Of(cam.GetComponent<ColorCameraElement>());
        Assert.Equal(new Color(c.r, c.g, c.b, 0), cam.backgroundColor);
        Text title = Find("Title").GetComponent<Text>();
        Assert.Equal(Of(title.GetComponent<ColorTextElement>()), title.color);
        GameObject map = Find("Map");
        ColorButton button = map.GetComponent<ColorButton>();
        ButtonColorScheme s = Host.Get<ButtonColorScheme>(map.GetComponent<ColorButtonElement>(), "_colorScheme");
        Graphic[] parts = { map.GetComponent<Image>(), map.GetComponentInChildren<Text>() };
        void Shows(ColorScheme scheme) => Assert.All(parts, p => Assert.Equal(scheme.color, p.color));
        // Hovering and pressing both show the down colours on the image and the text. Leaving and
        // releasing restore the up colours.
        button.OnPointerEnter(null);
        Shows(s.down);
        button.OnPointerExit(null);
        Shows(s.up);
        button.OnPointerDown(null);
        Shows(s.down);
        button.OnPointerUp(null);
        Shows(s.up);
    }

    [Fact]
    public void DynamicGridLayoutSizesTwoColumnsToItsParent()
    {
        StartAtMenu();
        GridLayoutGroup grid = Find("Grid").GetComponent<GridLayoutGroup>();
        Assert.Equal(370f, grid.cellSize.x);
        // The cell height follows the width: 370 × 0.5263158 + 50 ≈ 244.74.
        Assert.Equal(370f * 0.5263158f + 50, grid.cellSize.y, 3);
        ((RectTransform)Find("Canvas").transform).sizeDelta = new Vector2(400, 1280);
        Do("wait 0");
        // Shrinking the canvas to 400 wide narrows each of the two columns to 170 after a frame.
        Assert.Equal(170f, grid.cellSize.x);
    }

    [Fact]
    public void EveryShownLabelComesFromStrings()
    {
        Start();
        foreach (string cmd in new[] { "wait 3", "click Done", "click Help", "click Back", "click Info", "click Back" })
        {
            Assert.DoesNotContain("\"_", Screen);
            Do(cmd);
        }
        Assert.DoesNotContain("\"_", Screen);
    }
}
