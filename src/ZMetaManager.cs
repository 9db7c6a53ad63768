/*
 * Keeps the static tutorial progress and two global flags.
 */
using UnityEngine;

public static class ZMetaManager
{
    public enum TutorialPhase
    {
        Started,
        Lesson1IsPassed,
        Lesson2IsPassed,
        Lesson3IsPassed,
        Finished,
    }
    public static TutorialPhase Tutorial_Phase { get => tutorialPhase; }
    private static TutorialPhase tutorialPhase;

    public static void NextLesson()
    {
        // Steps to the next enum value. The phase starts at Started, and a call past Finished
        // gives an unnamed value above it.
        tutorialPhase = tutorialPhase + 1;
        Debug.Log(tutorialPhase);
    }

    public static bool ThisLessonOrHigher(TutorialPhase targetTutorialPhase)
    {
        // Compares by enum order, so at Lesson2IsPassed a check for Lesson1IsPassed returns true
        // and a check for Finished returns false.
        if (tutorialPhase >= targetTutorialPhase)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool firstAppearance = false;

    public static bool playerHasScrolled = false;
}
