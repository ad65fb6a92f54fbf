// Map, trophies and settings through the player's scenes (jobs 13, 14, 15 and UIShadow of 20).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
    /// <summary>
    /// Tests match only the end of the address, since the part before it comes from the data path.
    /// </summary>
    private const string MapPage = "/data/LocalSite/index.html";


    private string Text(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Regex.Escape makes brackets and dots in the text match literally.
    /// </summary>
    private int Count(string text) => Regex.Matches(Log.ToString(), Regex.Escape(text)).Count;

    [Fact]
    public void MapOpensAfterItsTrophyPopupAnAddressReturnsToItAndExitLeadsToTheMenu()
    {
        StartAtMenu();
        // The first map visit shows the trophy popup before opening any page.
        Do("click Map");
        Assert.Null(InAppBrowser.OpenedURL);
        Assert.Contains("PopupTrophyWon(Clone)", Screen);
        Do("click Cancel");
        Assert.EndsWith(MapPage, InAppBrowser.OpenedURL);
        // An address sent from the page is opened. Closing it goes back to the map page while the
        // scene stays Map.
        Do("js https://www.example.org/x");
        Assert.Equal("https://www.example.org/x", InAppBrowser.OpenedURL);
        Do("close");
        Assert.EndsWith(MapPage, InAppBrowser.OpenedURL);
        Assert.Equal("Map", Scene);
        // "exit" from the page closes the browser, so the URL becomes null, and returns to the
        // menu.
        Do("js exit");
        Assert.Null(InAppBrowser.OpenedURL);
        Assert.Equal("Menu", Scene);
        // With the trophy already won, the second visit opens the page at once.
        Do("click Map");
        Assert.EndsWith(MapPage, InAppBrowser.OpenedURL);
        Assert.DoesNotContain("PopupTrophyWon", Screen);
        Assert.True(GameProgress.Trophies[(int)GameConstants.Trophy.MAP]);
        Assert.Single(Analytics.Events, e => e.Key == "Badge");
        // There are three MapStart events: the first opening, the reopening after close, and the
        // second visit.
        Assert.Equal(3, Analytics.Events.Count(e => e.Key == "MapStart"));
        Assert.DoesNotContain("missing", Log.ToString());
    }

    [Fact]
    public void LocationAnswersThePageWithThePositionOrAnErrorWhenDisabledOrFailing()
    {
        StartAtMenu();
        Do("click Map", "click Cancel");
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The German culture formats decimals with a comma. The expected JavaScript uses a dot and
        // drops the trailing zero of 13.40, so the call must ignore the culture. The finally block
        // restores it for the other tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            foreach ((string at, string js) in new[] { ("52.52,13.40", "getLocation(52.52,13.4);"),
                (null, "error(\"Location-Service ist deaktiviert\");"), ("failed", "error(\"Location-Service konnte Ihren Ort nicht bestimmen\");") })
            {
                // Coordinates, null and "failed" stand for a found location, a disabled service
                // and a failed lookup. Each reply is the last line in the log.
                Environment.SetEnvironmentVariable("STUB_LOCATION", at);
                Do("js location");
                Assert.EndsWith("[InAppBrowser] ExecuteJS " + js, Log.ToString().TrimEnd());
            }
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void TrophiesShowProgressAndTheFinalTrophyNeeds25StarsAnd3SpecialTrophies()
    {
        StartAtMenu();
        // Slots 0 to 7 get 3 stars and slot 8 gets 1, so 8 × 3 + 1 = 25 of 27.
        for (int i = 0; i < 9; i++) GameProgress.SetStars(i, i < 8 ? 3 : 1);
        // Share and Rate each win a settings trophy, and their popups are cancelled, before the
        // trophy screen opens.
        Do("click Settings", "click Share", "click Cancel", "click Rate", "click Cancel", "click Back", "click Trophies");
        string[] rows = { "25/27", "0/1", "0/1", "1/1", "1/1" };
        // Each bar is 500 wide times its fraction, so 25/27 gives about 462.96.
        float[] widths = { 500f * 25 / 27, 0, 0, 500, 500 };
        GameConstants.Scene[] scenes = { GameConstants.Scene.QUIZMENU, GameConstants.Scene.MAP, GameConstants.Scene.TOOLS,
            GameConstants.Scene.SETTINGS, GameConstants.Scene.SETTINGS };
        for (int i = 0; i < rows.Length; i++)
        {
            Assert.Equal(StringLoader.GetString("_trophy" + i + "_title"), Text("Title:" + (i + 1)));
            Assert.Equal(rows[i], Text("ProgressText:" + i));
            Assert.Equal(widths[i], ((RectTransform)Find("Progress:" + i).transform).sizeDelta.x, 0.01f);
            Assert.Equal(i == 0 ? "star" : "special", Find("Star:" + i).GetComponent<Image>().sprite.name);
            Assert.Equal(scenes[i], Host.Get<GameConstants.Scene>(Find("Go:" + i).GetComponent<LoadSceneButton>(), "_scene"));
        }
        // The final trophy needs 25 stars and 3 special trophies. Only Share and Rate are won so
        // far, so the popup says it is not yet earned.
        Assert.Equal("25 3 25 2", string.Join(" ", new[] { "RequiredStars", "RequiredTrophies", "CurrentStars", "CurrentTrophies" }.Select(Text)));
        Do("click FinalTrophy");
        Assert.Contains("PopupNoTrophy(Clone)", Screen);
        Assert.DoesNotContain("PopupTrophy(Clone)", Screen);
        // Going to the map from row 1 wins the third special trophy. After that, the final trophy
        // opens its reward popup and its link.
        Do("click Cancel", "click Go:1");
        Assert.Equal("Map", Scene);
        Do("click Cancel", "js exit", "click Trophies", "click FinalTrophy", "click Reward");
        Assert.Contains("PopupTrophy(Clone)", Screen);
        Assert.Contains("[Application] OpenURL https://www.example.org/belohnung", Log.ToString());
    }

    [Fact]
    public void SettingsShareAndRateEarnTheirTrophyOnceAndResetAsksFirst()
    {
        StartAtMenu();
        // Each button earns its trophy only on the first click, and the popup appears only then.
        // The share or rate action itself runs on both clicks.
        Do("click Settings", "click Share", "click Cancel", "click Share", "click Rate", "click Cancel", "click Rate");
        Assert.Equal(2, Count("[NativeShare] Spiel teilen / Fit im Betrieb - das Quiz / Teste dein Wissen"));
        Assert.Equal(2, Count("[Application] OpenURL market://details?id=de.example.quiz"));
        Assert.Equal(new object[] { 2, 3 }, Analytics.Events.Where(e => e.Key == "Badge").Select(e => e.Value["BadgeID"]));
        Assert.Equal(new[] { false, false, true, true }, GameProgress.Trophies);
        string save = Path.Combine(DataPath, GameConstants.SaveFileName);
        // Reset asks first. Cancel leaves the progress, the save file and the scene untouched.
        Do("click Reset");
        Assert.Contains(StringLoader.GetString("_resetGameQuery"), Screen);
        Do("click Cancel");
        Assert.Equal(2, GameProgress.TotalTrophies);
        Assert.True(File.Exists(save));
        Assert.Equal("Settings", Scene);
        // Confirming deletes the save and reloads from Loading. Since the intro is no longer done,
        // the game arrives at Intro.
        Do("click Reset", "click OK");
        Assert.False(File.Exists(save));
        Assert.Equal("Loading", Scene);
        Do("wait 3");
        Assert.Equal("Intro", Scene);
        Assert.Equal(0, GameProgress.TotalTrophies);
    }

    [Fact]
    public void ShadowSpansItsElementsDiagonalAndFollowsItsSize()
    {
        StartAtMenu();
        Do("click Trophies");
        RectTransform shadow = (RectTransform)Find("Shadow").transform;
        // The shadow's length is its element's diagonal, and its angle is that diagonal's slope.
        // The first values fit a 200 by 60 rectangle. For 40 by 30, √(1600 + 900) = 50 and
        // atan(30/40) = 36.87°.
        Assert.Equal(208.806f, shadow.sizeDelta.x, 0.001f);
        Assert.Equal(16.699f, shadow.rotation.eulerAngles.z, 0.001f);
        ((RectTransform)Find("FinalTrophy").transform).sizeDelta = new Vector2(40, 30);
        // A frame has to pass before the shadow follows the new size.
        Do("wait 0");
        Assert.Equal(50f, shadow.sizeDelta.x, 0.001f);
        Assert.Equal(36.870f, shadow.rotation.eulerAngles.z, 0.001f);
    }
}
