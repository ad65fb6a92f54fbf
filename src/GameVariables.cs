/*
 * Tuning values for unlocking, quiz timing and length, recommendations and cheats.
 */
using UnityEngine;

/// <summary>
/// All mutable variables.
/// </summary>
public static class GameVariables
{
    public const int StarsUnlockFinish = 25;
    public const int SpecialStarsUnlockFinish = 3;
    public const int NumRanks = 4;

    public static readonly int[] StarsUnlockCategory = new[] { 0, 2, 11 };

    /// <summary>
    /// Each limit reached earns a star, so 4 correct answers give 2 stars.
    /// </summary>
    public static readonly int[] QuizStarLimits = new[] { 1, 3, 5 };

    public const float QuestionTimer = 60;
    public const float FakeLoadingTimer = 3f;
    public const float PopupInputTimer = 0.5f;
    public const float QuestionFeedbackBlendTimer = 0.5f;

    public const bool RandomizeQuestions = true;
    public const int QuestionsPerLevel = 5;

    public const int NumRecommendations = 3;
    /// <summary>
    /// A recommendation shows when the quiz counter modulo 3 equals 2, which is every third
    /// finished quiz.
    /// </summary>
    public const int LevelsBetweenRecommendations = 3;

    public const bool CheatsAllowed = true;
    public const int NumClicksForCheats = 11;
}
