// Jobs 11 and 12: the recommendations and the tools list read the portal replacement.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class PortalTests : GameTest
{
    /// <summary>
    /// Binding to port 0 lets the system pick a free loopback port, which is read and released
    /// again, so each test gets its own base URL. The URL has no trailing slash, so Web can append
    /// one.
    /// </summary>
    private static string FreeBase()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return "http://127.0.0.1:" + port;
    }

    /// <summary>
    /// Setting STUB_WEB_BASE sends every request the game makes through the web stub to this base,
    /// keeping path and query. The trailing slash is added because an HttpListener prefix must end
    /// in '/'.
    /// </summary>
    private static string Web(string b)
    {
        Environment.SetEnvironmentVariable("STUB_WEB_BASE", b);
        return b + "/";
    }

    /// <summary>
    /// Each tool is its label, a space and the logo texture's width. A tool without a logo has a
    /// null texture, so its width adds nothing and only the space is left. That is why the expected
    /// lists hold "Zeitplaner " with a trailing space.
    /// </summary>
    private string Tools() => string.Join(",", Find("List").GetComponentsInChildren<ToolEntry>().Select(e =>
        e.GetComponentInChildren<TextMeshProUGUI>().text + " " + e.GetComponentInChildren<RawImage>().texture?.width));

    /// <summary>
    /// Eleven Logo clicks and a drag enable StarCheat (QuizTests shows that ten clicks are too
    /// few). StarCheat then gives level 0 three stars, which unlocks the category of levels 3 to 5,
    /// since two stars already unlock it.
    /// </summary>
    private void StartWithStars()
    {
        StartAtMenu();
        Do(Enumerable.Repeat("click Logo", 11).Concat(new[] { "drag Logo", "click StarCheat", "click QuizMenu" }).ToArray());
    }

    /// <summary>Plays the level with Finish and OK; true when the recommendations follow.</summary>
    private bool Quiz(int level)
    {
        // Five Finish and OK pairs submit every question of the level unanswered. The last OK
        // leaves the summary, and the one-second wait gives the recommendations request time to
        // answer before the popup is looked for.
        Do("click LevelButton(Clone):" + level);
        for (int i = 0; i < 5; i++) Do("click Finish", "click OK");
        Do("click OK", "wait 1");
        return Find("PopupRecommendations(Clone)") != null;
    }

    /// <summary>
    /// Each ToolOpen analytics event contributes its Name value, in the order the events were
    /// logged.
    /// </summary>
    private static IEnumerable<object> ToolOpens => Analytics.Events.Where(e => e.Key == "ToolOpen").Select(e => e.Value["Name"]);

    [Fact]
    public void ToolsListEachCategoryWithLogos_AndAToolOpensItsPageAfterTheTrophyPopupOnlyTheFirstTime()
    {
        using PortalServer portal = new PortalServer(Web(FreeBase()));
        StartAtMenu();
        Do("click Tools", "wait 1");
        string staff = "Leitfaden Datenschutz 64,Checkliste Ergonomie 48,Zeitplaner ,Ratgeber Homeoffice 120";
        string leads = "Leitfaden Mitarbeitergespräch 64,Teamanalyse 48,Ratgeber Gesund führen 120,Vorlage Zielvereinbarung ";
        Assert.Equal(staff + "," + leads, Tools());
        Do("select Category 1", "wait 1");
        Assert.Equal(staff, Tools());
        Do("select Category 2", "wait 1");
        Assert.Equal(leads, Tools());

        // Entry 1 of the category 2 list is Teamanalyse. The page stays closed until the popup
        // that comes first is cancelled.
        Do("click ToolEntry(Clone):1");
        Assert.Null(InAppBrowser.OpenedURL);
        Do("click Cancel");
        Assert.Equal("https://tools.example.com/teamanalyse", InAppBrowser.OpenedURL);
        // The second tool opens its page at once, without the popup, and both opens are logged by
        // name.
        Do("close", "click ToolEntry(Clone)");
        Assert.Equal("https://www.example.org/leitfaden/gespraech", InAppBrowser.OpenedURL);
        Assert.Equal(new[] { "Teamanalyse", "Leitfaden Mitarbeitergespräch" }, ToolOpens);

        // A category picked before the first list has come stops that request.
        Do("close", "click Back", "click Tools", "select Category 1", "wait 1");
        Assert.Equal(staff, Tools());
    }

    [Fact]
    public void AnUnreachablePortalLeavesTheToolsListEmptyWithItsLoadingAnimationHidden()
    {
        // Nothing listens on the free port, so the request fails as a network error, and no tool
        // entries are built.
        Web(FreeBase());
        StartAtMenu();
        Do("click Tools", "wait 1");
        Assert.Equal("", Tools());
        // An alpha of 0 shows that the loading animation is hidden after a failed request as well.
        Assert.Equal(0, Find("Loading").GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void RecommendationsAfterTheThirdQuizOfCategory1ShowPortalEntriesNearThePosition_AndAnEntryOpensItsPage()
    {
        using PortalServer portal = new PortalServer(Web(FreeBase()));
        Environment.SetEnvironmentVariable("STUB_LOCATION", "52.52,13.40");
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a device with a decimal comma
        StartWithStars();
        // Levels 3, 4 and 5 make up the category. Only after the third of them does the
        // recommendations popup appear.
        Assert.Equal(new[] { false, false, true }, new[] { 3, 4, 5 }.Select(Quiz).ToArray());
        // Under de-DE the position still reaches the portal with dots, and 13.40 is written as
        // 13.4. The portal parses the place with the invariant culture and answers 400 to a
        // malformed place. The radius is 100 km and the entry type is event.
        Assert.Matches("json/52.52_13.4_100/event/", Log.ToString());
        Dictionary<string, string> links = new Dictionary<string, string>
        {
            ["Leitfaden Datenschutz"] = "https://www.example.org/leitfaden/datenschutz",
            ["Checkliste Ergonomie"] = "https://tools.example.com/ergonomie-check",
            ["Zeitplaner"] = "https://www.example.com/zeitplaner",
            ["Ratgeber Homeoffice"] = "https://www.example.org/ratgeber/homeoffice",
            ["Aktionstag Berlin"] = "https://events.example.org/berlin-aktionstag",
            ["Workshop Potsdam"] = "https://events.example.org/potsdam-workshop",
        };
        string[] titles = Find("Entries").GetComponentsInChildren<RecEntry>().Select(e => e.GetComponentInChildren<TextMeshProUGUI>().text).ToArray();
        // The titles may repeat, so only distinct titles are counted. Exactly three of them must
        // be known tools or events.
        Assert.Equal(3, titles.Distinct().Count(links.ContainsKey));
        Assert.Null(Find("NoneFound"));

        Do("click Entry:2");
        Assert.Equal(links[titles[2]], InAppBrowser.OpenedURL);
        // For a recommendation, ToolOpen records the link rather than the title.
        Assert.Equal(new[] { links[titles[2]] }, ToolOpens);
        CultureInfo.CurrentCulture = culture;
    }

    [Fact]
    public void RecommendationsSkipCategory0_AndSayNoneFoundWhenThePortalHasNothing()
    {
        using HttpListener empty = new HttpListener();
        empty.Prefixes.Add(Web(FreeBase()));
        empty.Start();
        // A bare listener answers every request with an empty JSON list, so every portal query
        // finds nothing.
        Task.Run(async () => { while (true) (await empty.GetContextAsync()).Response.Close("[]"u8.ToArray(), false); });
        StartWithStars();
        // Levels 0 to 2 never show recommendations. Level 5, the third of its category, shows
        // them, here with the NoneFound notice and no Entry.
        Assert.Equal(new[] { false, false, false, false, false, true }, Enumerable.Range(0, 6).Select(Quiz).ToArray());
        Assert.NotNull(Find("NoneFound"));
        Assert.Null(Find("Entry"));
    }
}
