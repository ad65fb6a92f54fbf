// The player's quiz scenes: the level menu and the quiz with its five question types and popups.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    private static void QuizMenu()
    {
        Transform canvas = Ui.Canvas();
        Ui.Label("Title", canvas, "_menu_quizmenu");
        // The level button is built as a root with no parent and marked as a prefab once its
        // fields are set; each category gets it as _buttonPrefab.
        LevelButton levelButton = Ui.Image("LevelButton", null, 240, 120).gameObject.AddComponent<LevelButton>();
        // There is one star object for each of the GameConstants.MaxStarsPerLevel stars.
        GameObject[] stars = new GameObject[GameConstants.MaxStarsPerLevel];
        for (int i = 0; i < stars.Length; i++) stars[i] = Ui.Image("Star" + i, levelButton).gameObject;
        Host.Set(levelButton, "_name", Ui.Text("Name", levelButton));
        Host.Set(levelButton, "_stars", stars);
        Host.Set(levelButton, "_lock", Ui.Image("Lock", levelButton).gameObject);
        Host.Set(levelButton, "_unlockNow", Ui.Label("New", levelButton, "_unlocked").gameObject);
        // The level button's own popup is a separate prefab with no text, OK or cancel key.
        Host.Set(levelButton, "_popup", Ui.Prefab(Ui.Popup<Popup>("Popup", null, null, null)));
        Ui.Prefab(levelButton);

        // Each of the three categories gets a label keyed "_category0" to "_category2", a levels
        // row laid out by FlowGridLayout with spacing 10, and a CategoryMenu whose category field
        // is set to i.
        CategoryMenu[] categories = new CategoryMenu[3];
        for (int i = 0; i < categories.Length; i++)
        {
            Ui.Label("Category" + i, canvas, "_category" + i);
            GameObject levels = Ui.Obj("Levels" + i, canvas, 800, 260);
            Ui.Add<FlowGridLayout>(levels, "_spacing", new Vector2(10, 10));
            categories[i] = Ui.Add<CategoryMenu>(levels, "category", i, "_buttonPrefab", levelButton);
        }
        // Each call to PopupTrophy and PopupNoTrophy builds a new prefab, so this scene and
        // Trophies hold separate copies.
        Ui.Add<QuizMenu>(canvas.gameObject, "_categories", categories, "_popupTrophyPrefab", PopupTrophy(), "_popupNoTrophyPrefab", PopupNoTrophy());
        Ui.Back(canvas);
    }

    /// <summary>
    /// The final trophy's popup: its button opens the reward.
    /// </summary>
    private static PopupTrophy PopupTrophy()
    {
        // Text key "_trophyReward", no OK key, cancel label "_close"; the OK button is hidden, as
        // in PopupNoTrophy.
        PopupTrophy popup = Ui.Popup<PopupTrophy>("PopupTrophy", "_trophyReward", null, "_close");
        Host.Get<SimpleButton>(popup, "_okButton").gameObject.SetActive(false);
        // The Reward button is added after Ui.Popup has already fetched children 1 and 2 for the
        // OK and cancel labels, so it does not disturb them; its click calls OpenReward on the
        // popup.
        Ui.Button("Reward", popup, "_reward", popup, "OpenReward");
        return Ui.Prefab(popup);
    }

    private static PopupNoTrophy PopupNoTrophy()
    {
        PopupNoTrophy popup = Ui.Popup<PopupNoTrophy>("PopupNoTrophy", "_noTrophy", null, "_close");
        Host.Get<SimpleButton>(popup, "_okButton").gameObject.SetActive(false);
        return Ui.Prefab(popup);
    }

    private static void Quiz()
    {
        Transform canvas = Ui.Canvas();
        Text header = Ui.Text("Header", canvas);
        Text number = Ui.Text("Number", canvas);
        Text timer = Ui.Text("Timer", canvas);
        Image timerImage = Ui.Image("TimerImage", canvas);
        Text question = Ui.Text("Question", canvas, "", 700);
        TextMeshProUGUI questionMesh = Ui.Tmp("QuestionMesh", canvas);
        // The TMP question starts inactive, so show and find skip it and its children for as long
        // as it stays inactive.
        questionMesh.gameObject.SetActive(false);

        GameObject multiple = Ui.Obj("Multiple", canvas, 800, 400);
        AnswerButtonMultiple[] answers = new AnswerButtonMultiple[4];
        // The four answer labels are plain texts with no key, to be filled per question.
        for (int i = 0; i < answers.Length; i++) answers[i] = Answer<AnswerButtonMultiple>("Answer" + i, multiple, null);
        GameObject yesNo = Ui.Obj("YesNo", canvas, 800, 200);
        // Yes and No take translated labels; the array holds No first and Yes second.
        AnswerButtonSingle[] single = { Answer<AnswerButtonSingle>("No", yesNo, "_no"), Answer<AnswerButtonSingle>("Yes", yesNo, "_yes") };

        // A root prefab that both the drag-drop manager and the cloze manager receive as
        // _itemPrefab.
        DragItem item = Ui.Image("Item", null, 160, 50).gameObject.AddComponent<DragItem>();
        Host.Set(item, "_text", Ui.Text("Label", item, "", 160));
        Ui.Prefab(item);
        GameObject dragDrop = Ui.Obj("DragDrop", canvas, 800, 600);
        // The drag area is canvas-sized and sits under the canvas; DragItem reparents itself here
        // while it is being dragged.
        LayoutGroupManager dragArea = Ui.Obj("DragArea", canvas, 800, 1280).AddComponent<LayoutGroupManager>();
        QuestionManagerDragDrop managerDragDrop = Ui.Add<QuestionManagerDragDrop>(dragDrop, "_source", Ui.Image("Source", dragDrop, 800, 250).gameObject.AddComponent<DropArea>(),
            "_target", Ui.Image("Target", dragDrop, 800, 250).gameObject.AddComponent<DropArea>(), "_itemPrefab", item, "_dragArea", dragArea);

        GameObject sliderQuestion = Ui.Obj("SliderQuestion", canvas, 800, 200);
        Slider slider = Ui.Obj("Slider", sliderQuestion, 600).AddComponent<Slider>();
        // wholeNumbers makes the slider keep whole values only.
        slider.wholeNumbers = true;
        QuestionManagerSlider managerSlider = Ui.Add<QuestionManagerSlider>(sliderQuestion, "_slider", slider,
            "_minText", Ui.Text("Min", sliderQuestion), "_maxText", Ui.Text("Max", sliderQuestion), "_valueText", Ui.Text("Value", sliderQuestion));
        // Wired as the Inspector would wire it, so a value set with the slide command reaches
        // UpdateSliderValue the same way a handle drag would.
        Host.Listen(slider.onValueChanged, managerSlider, "UpdateSliderValue");

        GameObject cloze = Ui.Obj("Cloze", canvas, 800, 600);
        // The word prefab is a Text root, passed on as its Transform.
        Text word = Ui.Prefab(Ui.Text("Word", null, "", 80));
        DropArea gap = Ui.Image("Gap", null, 160, 50).gameObject.AddComponent<DropArea>();
        // The gap prefab is a DropArea that also carries a LayoutElement.
        gap.gameObject.AddComponent<LayoutElement>();
        GameObject text = Ui.Obj("Text", cloze, 700, 300);
        text.AddComponent<FlowGridLayout>();
        // The FlowGridLayout that was just added is fetched back and passed as _text.
        QuestionManagerCloze managerCloze = Ui.Add<QuestionManagerCloze>(cloze, "_source", Ui.Image("Answers", cloze, 800, 200).gameObject.AddComponent<DropArea>(),
            "_text", text.GetComponent<FlowGridLayout>(), "_textPrefab", word.transform, "_gapPrefab", Ui.Prefab(gap), "_itemPrefab", item, "_dragArea", dragArea);

        // The question managers are passed in this order: multiple choice, yes/no, drag-drop,
        // slider, cloze.
        Ui.Add<QuizManager>(canvas.gameObject, "_popup", Ui.Prefab(Ui.Popup<Popup>("Popup", null, null, null)),
            "_popupQuestionEnd", PopupQuestionEnd(), "_popupQuizEnd", PopupQuizEnd(), "_popupRecommendations", PopupRecommendations(),
            "_headerTitle", header, "_questionText", question, "_questionTextMesh", questionMesh, "_timerText", timer,
            "_timerVisualization", timerImage, "_questionNumber", number,
            "_questionManagers", new QuestionManager[] { Ui.Add<QuestionManagerMultiple>(multiple, "_answers", answers),
                Ui.Add<QuestionManagerYesNo>(yesNo, "_answers", single), managerDragDrop, managerSlider, managerCloze });
        // A Finish button with the translated label "_quiz_finish".
        Ui.Clickable<QuizFinishButton>("Finish", canvas, "_quiz_finish");
    }

    /// <summary>
    /// An answer button with its two backgrounds and its label.
    /// </summary>
    private static T Answer<T>(string name, GameObject parent, string key) where T : Component
    {
        // The children are created in this order: Unselected, Selected, Label.
        GameObject button = Ui.Obj(name, parent, 380, 80);
        Image inactive = Ui.Image("Unselected", button);
        Image active = Ui.Image("Selected", button);
        // A null key gives a plain label, to be filled later; otherwise the key is translated.
        if (key == null) Ui.Text("Label", button, "", 300);
        else Ui.Label("Label", button, key);
        return Ui.Add<T>(button, "_inactiveBackground", inactive, "_activeBackground", active);
    }

    private static PopupQuestionEnd PopupQuestionEnd()
    {
        PopupQuestionEnd popup = Ui.Popup<PopupQuestionEnd>("PopupQuestionEnd", null, null, null);
        GameObject[] stars = new GameObject[GameConstants.MaxStarsPerLevel];
        for (int i = 0; i < stars.Length; i++) stars[i] = Ui.Image("Star" + i, popup).gameObject;
        Host.Set(popup, "_stars", stars);
        return Ui.Prefab(popup);
    }

    private static PopupQuizEnd PopupQuizEnd()
    {
        // The summary prefab is built first, because the popup needs it as _questionSummaryPrefab.
        QuestionSummary summary = Ui.Obj("QuestionSummary", null, 700, 100).AddComponent<QuestionSummary>();
        QuestionSummaryDetails details = Ui.Clickable<QuestionSummaryDetails>("Details", summary, null);
        Host.Set(details, "_arrow", Ui.Image("Arrow", details).transform);
        // The Details button's _callback event calls ToggleDetails on the summary.
        Host.Listen(Host.Get<UnityEngine.Events.UnityEventBase>(details, "_callback"), summary, "ToggleDetails");
        Host.Set(summary, "_title", Ui.Tmp("Title", summary));
        Host.Set(summary, "_question", Ui.Tmp("Question", summary));
        Host.Set(summary, "_details", Ui.Tmp("Info", summary));
        Host.Set(summary, "_iconCorrect", Ui.Image("Correct", summary));
        Host.Set(summary, "_iconWrong", Ui.Image("Wrong", summary));

        PopupQuizEnd popup = Ui.Popup<PopupQuizEnd>("PopupQuizEnd", null, null, null);
        Image[] stars = new Image[GameConstants.MaxStarsPerLevel];
        // These stars are Images, unlike the GameObjects in PopupQuestionEnd, so the popup can
        // swap sprites; the sprites are named "full" and "empty", so show prints which one each
        // star has.
        for (int i = 0; i < stars.Length; i++) stars[i] = Ui.Image("Star" + i, popup);
        // The question container sits inside the scroll view, which carries the ScrollRect.
        GameObject scroll = Ui.Obj("Scroll", popup, 700, 600);
        scroll.AddComponent<ScrollRect>();
        Host.Set(popup, "_fullStar", new Sprite { name = "full" });
        Host.Set(popup, "_emptyStar", new Sprite { name = "empty" });
        Host.Set(popup, "_stars", stars);
        Host.Set(popup, "_rankDescription", Ui.Text("RankDescription", popup, "", 600));
        Host.Set(popup, "_summaryTitle", Ui.Text("SummaryTitle", popup));
        Host.Set(popup, "_questionContainer", Ui.Obj("Questions", scroll, 700, 600).transform);
        Host.Set(popup, "_questionSummaryPrefab", Ui.Prefab(summary));
        // A 700 by 2 image used as the separator prefab.
        Host.Set(popup, "_linePrefab", Ui.Prefab(Ui.Image("Line", null, 700, 2)));
        return Ui.Prefab(popup);
    }

    private static PopupRecommendations PopupRecommendations()
    {
        RecEntry entry = Ui.Obj("RecEntry", null, 700, 120).AddComponent<RecEntry>();
        // The entry's Button holds the title and text and also serves as _content; the loading
        // image is its sibling.
        Button open = Ui.Image("Entry", entry, 700, 120).gameObject.AddComponent<Button>();
        Host.Set(entry, "_button", open);
        Host.Set(entry, "_title", Ui.Tmp("Title", open));
        Host.Set(entry, "_text", Ui.Tmp("Text", open));
        Host.Set(entry, "_loadingAnimation", Ui.Rect(Ui.Image("Loading", entry)));
        Host.Set(entry, "_content", open.gameObject);

        PopupRecommendations popup = Ui.Popup<PopupRecommendations>("PopupRecommendations", null, null, null);
        Ui.Label("Title", popup, "_recommendations_title");
        Host.Set(popup, "_prefabRecommendationEntry", Ui.Prefab(entry));
        Host.Set(popup, "_entryList", Ui.Obj("Entries", popup, 700, 400).transform);
        // The "_none_found" label is passed as a GameObject.
        Host.Set(popup, "_noneFoundText", Ui.Label("NoneFound", popup, "_none_found").gameObject);
        return Ui.Prefab(popup);
    }
}
