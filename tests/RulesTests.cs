// Tests of the rules the jobs rest on: the CSV parser, the loaders' row rules, progress and its save file, recommendations.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class RulesTests : GameTest
{
    /// <summary>
    /// Builds the loader on an inactive GameObject, so its serialized field can be set through
    /// Host.Set before activation. Unity runs Awake and OnEnable only when the object becomes
    /// active, so the loader starts up on the injected data and not on an empty field.
    /// </summary>
    private static void Loader<T>(string field, object value) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        Host.Set(go.AddComponent<T>(), field, value);
        go.SetActive(true);
    }

    /// <summary>
    /// Flattens a question into type:text:info:options:solutions. A null array prints as "-" and an
    /// empty one as "", so the two stay apart. For example, a YESNO row with no options and
    /// solution 1 gives "YESNO:T:I::1".
    /// </summary>
    private static string Show(Question q) =>
        q.type + ":" + q.text + ":" + q.info + ":" + (q.options == null ? "-" : string.Join("|", q.options)) + ":" + (q.solutions == null ? "-" : string.Join("|", q.solutions));

    [Fact]
    public void CsvParserSplitsQuotedDoubledAndEmptyCellsOnEveryLineEnd()
    {
        // The input holds a quoted comma, doubled quotes inside quotes, an empty bare cell, an
        // empty quoted cell and a quoted LF. It also ends rows with CRLF, a bare CR and a bare LF,
        // and its final line is just a comma.
        CSVParser.Parse("a,\"b,c\",\"sagt \"\"hi\"\"\",,\"\"\r\n\"x\ny\"\rz\n,", out List<List<string>> rows);
        // Cells are joined with "/", so a row of two empty cells, from the lone comma, reads as
        // "/". The quoted newline stays inside its cell as "x\ny".
        Assert.Equal(new[] { "a/b,c/sagt \"hi\"//", "x\ny", "z", "/" }, rows.Select(r => string.Join("/", r)));
    }

    [Fact]
    public void LevelLoaderDropsBadRowsAndIndexesByFilePositionNotIdColumn()
    {
        // Of the five rows, only A and E are well formed. B has two cells, C has a non-numeric
        // category and D a non-numeric id, so those three are dropped and the count is 2.
        Loader<LevelLoader>("_file", new TextAsset("0,A,0,r0,r1,r2,r3\n1,B\n2,C,x\nx,D,1\n7,E,2,s0\n"));
        Assert.Equal(2, LevelLoader.LevelCount);
        // Index 1 finds E by its position among the kept rows, although E's id column says 7.
        Level e = LevelLoader.GetLevelsByID(1);
        Assert.Equal((7, "E", 2), (e.id, e.name, e.category));
        // Missing rank-description cells stay null, but the array always has four slots.
        Assert.Equal(new[] { "s0", null, null, null }, e.rankDescriptions);
        Assert.Equal(new[] { "r0", "r1", "r2", "r3" }, LevelLoader.GetLevelsByID(0).rankDescriptions);
        Assert.Equal("A", LevelLoader.GetLevelsByCategory(0).Single().name);
        // Category 1 is empty because D, its only row, was dropped for its id.
        Assert.Empty(LevelLoader.GetLevelsByCategory(1));
        Assert.Equal("E", LevelLoader.GetLevelsByCategory(2).Single().name);
        Assert.Empty(LevelLoader.GetLevelsByCategory(3));
        // An unknown or negative category gives an empty result rather than an error.
        Assert.Empty(LevelLoader.GetLevelsByCategory(-1));
        // Out-of-range indexes, past the end or negative, return a Level whose fields are null
        // instead of throwing.
        Assert.Null(LevelLoader.GetLevelsByID(2).name);
        Assert.Null(LevelLoader.GetLevelsByID(-1).rankDescriptions);
    }

    [Fact]
    public void QuestionLoaderReadsEachTypesAnswerColumns()
    {
        Loader<QuestionLoader>("_files", new[] { new TextAsset(
            "0,0,Frage,Info,MULTIPLE,Op\u00ADt,1,,,B,0\n" +
            "0,1,T,I,DRAGDROP,Zi\u00ADel,1,X,0\n" +
            "0,2,T,I,YESNO,1,egal\n" +
            "0,3,T,I,SLIDER,2,a\u00ADb,,c\n" +
            "0,4,T,I,CLOZE,\"Im {0}, ja\",,Wo\u00ADrt\n") });
        // MULTIPLE reads option/solution pairs, skips the empty pair and keeps the soft hyphen.
        // DRAGDROP, SLIDER and CLOZE strip it. YESNO takes one solution and ignores "egal". SLIDER
        // takes its solution first and keeps the empty option. CLOZE puts its text first and skips
        // empty cells. Ordinal comparison is needed because culture comparison ignores soft
        // hyphens.
        Assert.Equal(new[]
        {
            "MULTIPLE:Frage:Info:Op\u00ADt|B:1|0",
            "DRAGDROP:T:I:Ziel|X:1|0",
            "YESNO:T:I::1",
            "SLIDER:T:I:ab||c:2",
            "CLOZE:T:I:Im {0}, ja|Wort:",
        }, QuestionLoader.GetQuestions(0).Select(Show), System.StringComparer.Ordinal);
    }

    [Fact]
    public void QuestionLoaderDropsBadRowsFillsGapsAndLetsALaterFileReplace()
    {
        // The first file's rows all fail except "Alt" at index 3. They fail on missing answer
        // columns, the unknown type FOO, non-numeric answers, a four-cell row and a non-numeric
        // level or index. The second file then supplies index 3 again.
        Loader<QuestionLoader>("_files", new[]
        {
            new TextAsset("0,1,T,I,YESNO\n0,1,T,I,SLIDER\n0,1,T,I,FOO,1\n0,1,T,I,MULTIPLE,A,ja\n0,1,T,I,YESNO,ja\n0,1,T,I,SLIDER,x,a\n" +
                "0,1,T,I\nx,1,T,I,YESNO,1\n0,y,T,I,YESNO,1\n0,3,Alt,I,YESNO,0\n"),
            new TextAsset("0,3,Neu,I,YESNO,1\n"),
        });
        // The unknown question type is logged by name.
        Assert.Contains("Could not parse: FOO as a question type", Log.ToString());
        // The list is as long as the highest index plus one, so indexes 0 to 2 become empty NONE
        // questions with null arrays. The later file's "Neu" replaces "Alt".
        Assert.Equal(new[] { "NONE:::-:-", "NONE:::-:-", "NONE:::-:-", "YESNO:Neu:I::1" }, QuestionLoader.GetQuestions(0).Select(Show), System.StringComparer.Ordinal);
        // The row with level x is dropped, so level 1 has nothing.
        Assert.Empty(QuestionLoader.GetQuestions(1));
        Assert.Empty(QuestionLoader.GetQuestions(-1));
    }

    [Fact]
    public void StringLoaderMatchesTrimmedKeysInAnyCaseAndReturnsUnknownKeysAsThemselves()
    {
        // The rows are a padded key, a duplicate of it after trimming and case folding, a key with
        // no value, and a quoted value with a comma and doubled quotes.
        Loader<StringLoader>("_file", new TextAsset(" Key One ,Wert 1\nkey one,Zweiter\n_solo\n_q,\"a, \"\"b\"\"\"\n"));
        // Lookup trims and ignores case, and the first row wins over the later duplicate
        // "Zweiter".
        Assert.Equal("Wert 1", StringLoader.GetString("KEY ONE"));
        Assert.Equal("Wert 1", StringLoader.GetString("  key One "));
        Assert.Equal("a, \"b\"", StringLoader.GetString("_Q"));
        // A key without a value column comes back as itself, like an unknown key.
        Assert.Equal("_solo", StringLoader.GetString("_solo"));
        // Unknown keys are returned unchanged, with their padding still there.
        Assert.Equal(" Fehlt ", StringLoader.GetString(" Fehlt "));
        Assert.Equal("", StringLoader.GetString(""));
    }

    [Fact]
    public void StarsOnlyRiseAndEachNewlyReachedStarIsTrackedOnce()
    {
        Start();
        Assert.Equal(0, GameProgress.TotalStars);
        // Trace: slot 0 goes to 2, stays at 2 on the lower 1, and then rises to 3. Slot 1 gets 1.
        // Slots 9 and -1 lie outside the nine slots and change nothing, so the total is 3 + 1 = 4.
        GameProgress.SetStars(0, 2);
        GameProgress.SetStars(0, 1);
        GameProgress.SetStars(1, 1);
        GameProgress.SetStars(0, 3);
        GameProgress.SetStars(9, 3);
        GameProgress.SetStars(-1, 3);
        Assert.Equal(4, GameProgress.TotalStars);
        Assert.Equal(new[] { 3, 1, 0, 0, 0, 0, 0, 0, 0 }, GameProgress.Stars);
        // One event is sent per newly reached star, carrying the running total. Going from 0 to 2
        // sends 1 and 2, slot 1 sends 3, and 2 to 3 sends 4.
        Assert.Equal(new object[] { 1, 2, 3, 4 }, Analytics.Events.Where(e => e.Key == "Stars").Select(e => e.Value["StarCount"]));
    }

    [Fact]
    public void TrophyCountsOnceAndSetTrophyDoneTellsWhetherItWasWonBefore()
    {
        Start();
        Assert.Equal(0, GameProgress.TotalTrophies);
        bool closed = false;
        // The first win returns false and shows a popup. The callback runs only once that popup is
        // closed.
        Assert.False(GameProgress.SetTrophyDone(1, () => closed = true));
        Assert.Contains("PopupTrophyWon(Clone)", Screen);
        Do("click Cancel");
        Assert.True(closed);
        // A trophy already won returns true with no popup. Index 4 is past the four slots; it also
        // returns true and counts nothing.
        Assert.True(GameProgress.SetTrophyDone(1));
        Assert.True(GameProgress.SetTrophyDone(4));
        Assert.DoesNotContain("PopupTrophyWon", Screen);
        Assert.Equal(1, GameProgress.TotalTrophies);
        Assert.Equal(new[] { false, true, false, false }, GameProgress.Trophies);
        Assert.Equal(new object[] { 1 }, Analytics.Events.Where(e => e.Key == "Badge").Select(e => e.Value["BadgeID"]));
    }

    [Fact]
    public void ProgressSavIsReadBackAndAMissingOrBrokenFileGivesFreshProgress()
    {
        Start();
        Assert.False(GameProgress.IntroDone);
        Assert.Equal(9, GameProgress.Stars.Length);
        // Intro choices, stars and a trophy are set so that the ResetProgress below can show they
        // come back from the save file.
        GameProgress.SetIntroDone(new[] { 1, 0, 2 });
        GameProgress.SetStars(4, 2);
        GameProgress.SetTrophyDone(2);
        ResetProgress();
        Assert.True(GameProgress.IntroDone);
        Assert.Equal(2, GameProgress.TotalStars);
        Assert.Equal(new[] { 0, 0, 0, 0, 2, 0, 0, 0, 0 }, GameProgress.Stars);
        Assert.Equal(1, GameProgress.TotalTrophies);
        Assert.Equal(new[] { false, false, true, false }, GameProgress.Trophies);
        bool intro = false; int[] choices = null, stars = null; int total = 0, won = 0; bool[] trophies = null;
        // GameProgress does not expose the intro choices, so the file is read through SaveManager
        // to check them.
        SaveManager.LoadProgress(ref intro, ref choices, ref total, ref stars, ref won, ref trophies);
        Assert.Equal(new[] { 1, 0, 2 }, choices);

        // Unreadable save content is logged, and loading falls back to fresh progress.
        File.WriteAllText(Path.Combine(DataPath, "progress.sav"), "kaputt");
        ResetProgress();
        Assert.False(GameProgress.IntroDone);
        Assert.Equal(0, GameProgress.TotalStars);
        Assert.Contains("File progress.sav cannot be deserialized.", Log.ToString());
    }

    [Fact]
    public void RecommendationOnEveryThirdFinishedQuizOnlyForCategoryAboveZero()
    {
        // Levels 0 to 2 have categories 0 to 2, and id 3 has no level.
        Loader<LevelLoader>("_file", new TextAsset("0,A,0\n1,B,1\n2,C,2\n"));
        List<string> seen = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            seen.Add(string.Concat(new[] { 0, 1, 2, 3 }.Select(id =>
            {
                GameState.SetCurrentLevelID(id);
                return GameState.IsRecommendationAllowed ? "1" : "0";
            })));
            GameState.UpdateRecommendationCounter();
        }
        // Recommendations are allowed only when the counter has been advanced two or five times,
        // and only for ids 1 and 2. Id 0 is category 0 and id 3 has no level.
        Assert.Equal(new[] { "0000", "0000", "0110", "0000", "0000", "0110" }, seen);
    }
}
