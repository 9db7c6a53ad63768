/// <summary>
/// Shows the end-of-game text with the passed-round count whenever the inherited counter changes.
/// During the Started tutorial phase it shows nothing.
/// </summary>
public class ZResultText : ZRoundCounter
{
    protected override void IncreaseRound(int value)
    {
        base.IncreaseRound(value);

        UpdateText(GetPassedRoundsText(RoundNumber));
    }
    public string GetPassedRoundsText(int passedRounds)
    {
        if (ZMetaManager.Tutorial_Phase == ZMetaManager.TutorialPhase.Started)
        {
            return "";
        }
        else
        {
            string prefix = "КОНЕЦ ИГРЫ" + "\n" + "\n" + "Пройден";
            string text;
            // Picks the Russian plural form. Numbers whose last two digits are 11 to 14 take the
            // default ending first; otherwise the last digit decides, with 1, with 2 to 4, or any
            // other. 21 ends in 1, while 112 falls in the 11 to 14 case.
            if(passedRounds % 100 >= 11 && passedRounds % 100 <= 14)
            {
                text = prefix + string.Format("о {0} раундов", passedRounds);
                return text;
            }
            switch (passedRounds % 10)
            {
                case 1:
                    text = prefix + string.Format(" {0} раунд", passedRounds);
                    break;
                case 2:
                case 3:
                case 4:
                    text = prefix + string.Format("о {0} раунда", passedRounds);
                    break;
                default:
                    text = prefix + string.Format("о {0} раундов", passedRounds);
                    break;
            }
            return text;
        }
    }
}
