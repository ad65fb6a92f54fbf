// Jobs 4-10, 18 and FlowGridLayout (20) played through the player's quiz scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using static QuestionType;

public class QuizTests : GameTest
{
    /// <summary>
    /// Finds the shown question by matching the Question text among the level's questions. When
    /// texts repeat, as in the CSV of the error test, the first match is taken.
    /// </summary>
    Question Q => QuestionLoader.GetQuestions(GameState.CurrentLevelID).Find(q => q.text == Find("Question").GetComponent<Text>().text);

    /// <summary>
    /// Counts occurrences by splitting. For example, "x Lock y Lock" splits on " Lock" into three
    /// parts, giving 2.
    /// </summary>
    static int Count(string s, string part) => s.Split(part).Length - 1;

    /// <summary>
    /// Checks Answer0 to Answer3 and clicks each one whose label matches. Answers that are not
    /// shown are skipped through the null check. Clicking again toggles an answer off, as the
    /// multiple-choice test relies on.
    /// </summary>
    void Tap(string label)
    {
        for (int i = 0; i < 4; i++)
            if (Find("Answer" + i)?.GetComponentInChildren<Text>().text == label) Do("click Answer" + i);
    }

    /// <summary>
    /// Scans Item(Clone):0, 1, ... until the label matches. The label must be among the items.
    /// </summary>
    void Drag(string label, string target)
    {
        int n = 0;
        while (Player.Find(new[] { "Item(Clone):" + n }, 0).GetComponentInChildren<Text>().text != label) n++;
        Do($"drag Item(Clone):{n} {target}");
    }

    /// <summary>
    /// Gives the right answer for any type. For MULTIPLE and DRAGDROP, solutions holds a 1 per
    /// right option. For YESNO and SLIDER, solutions[0] is the answer. For CLOZE, options[0] is the
    /// text, and option i belongs to placeholder {i-1}. Its gap is that placeholder's position in
    /// the text: with "{1} vor {0},a,b", "a" ({0}) goes to Gap 1 and "b" ({1}) goes to Gap 0.
    /// </summary>
    void Right()
    {
        var q = Q;
        for (int i = 0; i < q.options.Count; i++)
            if (q.type == CLOZE && i > 0) Drag(q.options[i], "Gap(Clone):" + Regex.Matches(q.options[0], @"\{\d\}").Select(m => m.Value).ToList().IndexOf("{" + (i - 1) + "}"));
            else if (q.type == MULTIPLE && q.solutions[i] == 1) Tap(q.options[i]);
            else if (q.type == DRAGDROP && q.solutions[i] == 1) Drag(q.options[i], "Target");
        if (q.type == YESNO) Do(q.solutions[0] == 1 ? "click Yes" : "click No");
        if (q.type == SLIDER) Do("slide Slider " + q.solutions[0]);
    }

    /// <summary>
    /// The solution text that each summary detail must start with. For CLOZE, each single-digit
    /// placeholder {d} becomes options[d+1], so "{1} vor {0}" with a and b gives "b vor a". For
    /// SLIDER it is the option at the solution step. For the remaining types it is the first option
    /// marked 1.
    /// </summary>
    static string Solution(Question q) => q.type switch
    {
        YESNO => q.solutions[0] == 1 ? "Ja" : "Nein",
        SLIDER => q.options[q.solutions[0]],
        CLOZE => Regex.Replace(q.options[0], @"\{(\d)\}", m => q.options[m.Groups[1].Value[0] - '0' + 1]),
        _ => q.options[q.solutions.IndexOf(1)]
    };

    // From a question's feedback: the rest unanswered, to the summary.
    void ToSummary()
    {
        // The first OK closes the feedback. At most five more Finish and OK pairs follow, one per
        // question left, stopping as soon as the summary popup is shown.
        Do("click OK");
        for (int i = 0; i < 5 && Find("PopupQuizEnd(Clone)") == null; i++) Do("click Finish", "click OK");
    }

    // From the quiz menu: answers the level's question of that type, checks QuizAnswer, back to the menu.
    void Play(int level, QuestionType type, Action answer, bool result, params string[] wrong)
    {
        Do("click LevelButton(Clone):" + level);
        // Questions come in random order, so other types are submitted until the wanted one
        // appears. After five tries the shown question is answered whatever its type.
        for (int i = 0; Q.type != type && i < 5; i++) Do("click Finish", "click OK");
        answer();
        Do("click Finish");
        // The latest QuizAnswer event belongs to the question just finished. Its Values field is a
        // comma list that is compared without regard to order. An empty list, split with
        // RemoveEmptyEntries, matches no wrong values.
        var e = Analytics.Events.Last(v => v.Key == "QuizAnswer").Value;
        Assert.Equal(level, e["Level"]);
        Assert.Equal(result, e["Result"]);
        Assert.Equal(wrong.OrderBy(w => w), ((string)e["Values"]).Split(',', StringSplitOptions.RemoveEmptyEntries).OrderBy(w => w));
        ToSummary();
        // This OK leaves the summary for the quiz menu, so the next Play starts there.
        Do("click OK");
    }

    void AtQuizMenu()
    {
        StartAtMenu();
        Do("click QuizMenu");
    }

    void Data(string csv)
    {
        // Gives the scene's QuestionLoader a single TextAsset built from the CSV and clears
        // _initialized and _questionCollection, so the next level start reads these questions
        // instead of the game's.
        QuestionLoader l = UnityEngine.Object.FindObjectOfType<QuestionLoader>();
        Host.Set(l, "_files", new[] { new TextAsset(csv) });
        Host.Set(l, "_initialized", false);
        Host.Set(l, "_questionCollection", new List<List<Question>>());
    }

    [Fact]
    public void QuizMenu_ListsLevels_UnlocksCategoriesAtTwoAndElevenStars_LockedLevelSaysSo()
    {
        StartAtMenu();
        // With one star, both categories of three levels each stay locked, which gives six locks.
        GameProgress.SetStars(0, 1);
        Do("click QuizMenu");
        string s = Screen;
        Assert.Contains("Name \"Erste Hilfe\"", s);
        Assert.Equal(0, Count(s, "New"));
        Assert.Equal(6, Count(s, " Lock"));
        Do("click LevelButton(Clone):3");
        Assert.Contains("Text \"Sammle 2 Sterne,", Screen);
        Do("click OK");
        Assert.DoesNotContain("Popup", Screen);

        // Two stars unlock the second category, leaving three locks and three new levels.
        GameProgress.SetStars(0, 2);
        Do("click Back", "click QuizMenu");
        s = Screen;
        Assert.Equal(3, Count(s, " Lock"));
        Assert.Equal(3, Count(s, "New \"Neu!\""));
        Assert.True(s.Contains("Star1") && !s.Contains("Star2"));

        // The stars now total 2+3+3+2 = 10, one short of the 11 needed, so three locks remain.
        // Setting level 3 to 3 gives 11 and unlocks the last category.
        GameProgress.SetStars(1, 3);
        GameProgress.SetStars(2, 3);
        GameProgress.SetStars(3, 2);
        Do("click Back", "click QuizMenu");
        Assert.Equal(3, Count(Screen, " Lock"));
        Assert.Equal(0, Count(Screen, "New"));
        Do("click LevelButton(Clone):6");
        Assert.Contains("Text \"Sammle 11 Sterne,", Screen);

        GameProgress.SetStars(3, 3);
        Do("click OK", "click Back", "click QuizMenu");
        Assert.Equal(0, Count(Screen, " Lock"));
        Assert.Equal(3, Count(Screen, "New \"Neu!\""));
    }

    [Fact]
    public void QuizMenu_Crossing25Stars_ShowsNoTrophyOrTrophyPopupOnce()
    {
        StartAtMenu();
        // Eight levels with three stars make 24. One more star on level 8 crosses 25, and with no
        // trophy done the NoTrophy popup appears.
        for (int i = 0; i < 8; i++) GameProgress.SetStars(i, 3);
        Do("click QuizMenu", "click Back");
        GameProgress.SetStars(8, 1);
        Do("click QuizMenu");
        Assert.Contains("PopupNoTrophy(Clone)\n  Text \"Für die große Trophäe", Screen);
        // After Cancel the popup is not shown again on the next visit.
        Do("click Cancel", "click Back", "click QuizMenu");
        Assert.DoesNotContain("Popup", Screen);

        GameProgress.DeleteProgress();
        Do("click Back", "click QuizMenu", "click Back");
        for (int i = 0; i < 3; i++) GameProgress.SetTrophyDone(i);
        // Nine full levels give 27 stars. With the three trophies done, the Trophy popup shows
        // instead.
        for (int i = 0; i < 9; i++) GameProgress.SetStars(i, 3);
        Do("click Cancel", "click Cancel", "click Cancel", "click QuizMenu");
        Assert.Contains("PopupTrophy(Clone)\n  Text \"Geschafft!", Screen);
    }

    [Fact]
    public void Quiz_PlaysFiveWithTimerFeedbackAndSummary_KeepsOnlyBetterStars()
    {
        StartAtMenu();
        UnityEngine.Random.InitState(2); // an order with all five types among the five played
        Do("click QuizMenu", "click LevelButton(Clone)");
        var played = new List<Question> { Q };
        string s = Screen;
        Assert.Contains("Number \"Frage 1 / 5\"\n  Timer \"60\"", s);
        Right();
        Do("click Finish");
        s = Screen;
        Assert.Contains("Text \"Richtig!\"", s);
        Assert.True(s.Contains("Star0") && !s.Contains("Star1"));

        // After 59 seconds one second is left and no popup is shown yet. The next second runs out
        // the timer, which counts as a wrong answer.
        Do("click OK", "wait 59");
        played.Add(Q);
        Assert.Contains("Timer \"1\"", Screen);
        Assert.DoesNotContain("Popup", Screen);
        Do("wait 1");
        Assert.Contains("Text \"Leider falsch.\"", Screen);
        Assert.DoesNotContain("Star0", Screen);

        // Questions 3 and 4 are answered right, making three right answers and showing Star1 but
        // not Star2.
        for (int i = 0; i < 2; i++)
        {
            Do("click OK");
            played.Add(Q);
            Right();
            Do("click Finish");
        }
        Assert.True(Screen.Contains("Star1") && !Screen.Contains("Star2"));
        Do("click OK");
        played.Add(Q);
        Assert.Contains("Number \"Frage 5 / 5\"", Screen);
        // Question 5 is submitted unanswered, giving 3 of 5 right, two full stars and the
        // "Fortgeschritten" rank.
        Do("click Finish", "click OK");
        s = Screen;
        Assert.Contains("Text \"Fortgeschritten\"", s);
        Assert.Contains("Star1 (full)\n  Star2 (empty)", s);
        Assert.Contains("RankDescription \"Gut! Im Notfall kannst du helfen.\"", s);
        Assert.Contains("SummaryTitle \"Richtig: 3/5\"", s);
        Assert.Equal(5, played.Select(q => q.type).Distinct().Count());
        Assert.Null(Find("Info"));
        // Opening all five details creates one Info per question. Each must start with the
        // solution and end with the question's info text.
        for (int i = 0; i < 5; i++) Do("click Details:" + i);
        for (int i = 0; i < 5; i++)
            Assert.Matches("^" + Regex.Escape(Solution(played[i])) + "(.|\n)*\n" + Regex.Escape(played[i].info) + "$",
                Player.Find(new[] { "Info:" + i }, 0).GetComponent<TMPro.TextMeshProUGUI>().text);
        // Clicking Details 0 again closes it, which leaves four Info objects, so a fifth is no
        // longer found.
        Do("click Details:0");
        Assert.Null(Player.Find(new[] { "Info:4" }, 0));
        Do("click OK");
        Assert.Equal("Quiz Menu", Scene);
        Assert.Equal(2, GameProgress.Stars[0]);

        // A second run with no right answers scores 0 of 5. The stored two stars remain, both at
        // once and after GameProgress reads its data anew.
        Do("click LevelButton(Clone)", "click Finish");
        ToSummary();
        Assert.Contains("SummaryTitle \"Richtig: 0/5\"", Screen);
        Do("click OK");
        ResetProgress();
        Assert.Equal(2, GameProgress.Stars[0]);
    }

    [Fact]
    public void Multiple_RightOnlyWhenExactlyTheRightOnesAreToggledOn()
    {
        AtQuizMenu();
        // A wrong option tapped on and then off again does not spoil a right answer.
        Play(1, MULTIPLE, () => { Tap("Den Aufzug nehmen"); Right(); Tap("Den Aufzug nehmen"); }, true);
        // Two options are tapped, yet Values lists three. It holds "Den ganzen Tag sitzen", which
        // was tapped, and two options that were never tapped, while the tapped "Pausen machen" is
        // absent.
        Play(2, MULTIPLE, () => { Tap("Pausen machen"); Tap("Den ganzen Tag sitzen"); }, false,
            "Den Stuhl einstellen", "Ab und zu aufstehen", "Den ganzen Tag sitzen");
    }

    [Fact]
    public void YesNo_OneOfTwo_SolutionIsTheButtonIndex()
    {
        AtQuizMenu();
        // Only the last click counts. The same Yes-then-No sequence is right on level 1 and wrong
        // on level 2.
        Play(1, YESNO, () => Do("click Yes", "click No"), true);
        Play(2, YESNO, () => Do("click Yes", "click No"), false);
    }

    [Fact]
    public void DragDrop_RightWhenExactlyTheSolutionItemsAreInTheTarget()
    {
        AtQuizMenu();
        // An item dragged back to Source no longer counts. Dropping one on no target must not
        // leave it under DragArea.
        Play(1, DRAGDROP, () => { Drag("Sand", "Target"); Right(); Drag("Sand", "Source"); Drag("Papier", "");
            Assert.Equal(0, Find("DragArea").transform.childCount); }, true);
        Play(2, DRAGDROP, () => { Drag("Blendfreies Licht", "Target"); Drag("Blendfreies Licht", ""); Drag("Fenster im Rücken", "Target"); }, false,
            "Verstellbarer Stuhl", "Fußstütze bei Bedarf", "Fenster im Rücken");
    }

    [Fact]
    public void Slider_OptionsOnTheSteps_RightOnTheSolution()
    {
        AtQuizMenu();
        Play(1, SLIDER, () =>
        {
            // Four options give slider steps 0 to 3. Min and Max show the first and last option,
            // and Value shows the option at the current step.
            Assert.Contains("Slider = 0 [slide 0-3]\n    Min \"jeden Monat\"\n    Max \"alle 5 Jahre\"\n    Value \"jeden Monat\"", Screen);
            Do("slide Slider 1");
            Assert.Contains("Value \"jedes Jahr\"", Screen);
            Right();
        }, true);
        Play(2, SLIDER, () => Do("slide Slider 1"), false, "40 cm");
    }

    [Fact]
    public void Cloze_RightWhenEachGapHoldsItsAnswer_EmptyGapIsWrong()
    {
        AtQuizMenu();
        Play(1, CLOZE, Right, true);
        Play(2, CLOZE, () => { Drag("Unterarme", "Gap(Clone):0"); Drag("Füße", "Gap(Clone):1"); }, false, "Unterarme", "Füße");
        // Filling only gap 1 is wrong, and no wrong values are logged.
        Play(1, CLOZE, () => Drag("Brand", "Gap(Clone):1"), false);
        // Dragging a second item into the occupied gap 0 makes the answer wrong, and Values stays
        // empty.
        Play(1, CLOZE, () => { Drag("Brand", "Gap(Clone):0"); Drag("retten", "Gap(Clone):0"); Drag("löschen", "Gap(Clone):2"); }, false);

        // Placeholders out of order, then in order: each question is judged by its own gaps.
        Data("0,0,Q0,I,CLOZE,{1} vor {0},a,b\n0,1,Q1,I,CLOZE,{0} vor {1},c,d");
        // Both questions must be judged right. Right places each option by its placeholder's
        // position in the text, so "{1} vor {0}" checks that gaps follow the placeholders rather
        // than the text order.
        Do("click LevelButton(Clone)");
        for (int i = 0; i < 2; i++)
        {
            Right();
            Do("click Finish");
            Assert.Contains("Text \"Richtig!\"", Screen);
            Do("click OK");
        }
    }

    [Fact]
    public void Quiz_QuestionNoManagerTakes_ShowsErrorPopupAndMovesOn()
    {
        StartAtMenu();
        Data("0,0,Q,I,SLIDER,0,nur eine\n0,1,Q,I,ESSAY,x");
        Do("click QuizMenu", "click LevelButton(Clone)");
        // The log holds the parse error for the ESSAY row. The single slider question with one
        // option is not shown as a SliderQuestion but as the error popup, and the summary counts
        // it as 0 of 1.
        Assert.Contains("Error: Could not parse: ESSAY", Log.ToString());
        Assert.Contains("Text \"Question type not supported.\"", Screen);
        Assert.DoesNotContain("SliderQuestion", Screen);
        Do("click OK");
        Assert.Contains("SummaryTitle \"Richtig: 0/1\"", Screen);
    }

    [Fact]
    public void FlowGridLayout_WrapsItemsIntoRowsAndBreaksLines()
    {
        StartAtMenu();
        Data("0,0,Q,I,CLOZE,\"A B C D E F G H {0} I\nJ\",x\n0,1,Q,I,CLOZE,\"A B C D E F G H {0} I\nJ\",x");
        Do("click QuizMenu");
        Assert.Equal(new Vector2(500, 0), ((RectTransform)Find("Levels0").transform.GetChild(2)).anchoredPosition);
        Do("click LevelButton(Clone)");
        for (int i = 0; i < 2; i++)
        {
            var text = Find("Cloze").transform.GetChild(0);
            Vector2 At(int n) => ((RectTransform)text.GetChild(n)).anchoredPosition;
            // Item 7 sits at x 560, that is 7 steps of 80. Item 8 no longer fits, so it starts a
            // row 40 lower. Item 12 starts another row at -90.
            Assert.Equal(new Vector2(560, 0), At(7));
            Assert.Equal(new Vector2(0, -40), At(8));
            Assert.Equal(new Vector2(80, -40), At(9));
            Assert.Equal(new Vector2(320, -40), At(11));
            Assert.Equal(new Vector2(0, -90), At(12));
            // The two questions are identical, so the same positions are checked on each.
            Do("click Finish", "click OK");
        }
    }

    [Fact]
    public void Cheat_ElevenClicksThenDragTurnsOnTestMode_StarCheatFillsFirstLevelBelowThree()
    {
        StartAtMenu();
        GameProgress.SetStars(0, 3);
        // Before the cheat is enabled, StarCheat changes nothing.
        Do("click StarCheat");
        Assert.Equal(0, GameProgress.Stars[1]);
        // Ten clicks followed by a drag are too few. Eleven clicks with a drag enable the cheat,
        // and its feedback appears.
        for (int i = 0; i < 10; i++) Do("click Logo");
        Do("drag Logo");
        Assert.Null(Find("CheatFeedback"));
        for (int i = 0; i < 11; i++) Do("click Logo");
        Do("drag Logo");
        Assert.NotNull(Find("CheatFeedback"));
        // StarCheat fills only the first level below three stars: level 1 goes from 0 to 3, level
        // 2 stays at 0, and the total shows 6.
        Do("click StarCheat");
        Assert.Equal(new[] { 3, 3, 0 }, GameProgress.Stars.Take(3));
        Assert.Contains("Stars \"6\"", Screen);
    }
}
