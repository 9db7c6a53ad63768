public class ZResultText : ZRoundCounter
{
    protected override void IncreaseRound(int value)
    {
        base.IncreaseRound(value);

        UpdateText(GetPassedRoundsText(RoundNumber));
    }
    public string GetPassedRoundsText(int x)
    {
        if (ZMetaManager.Tutorial_Phase == ZMetaManager.TutorialPhase.Started)
        {
            return "";
        }
        else
        {
            string text1 = "КОНЕЦ ИГРЫ" + "\n" + "\n" + "Пройден";
            string text2;
            if(x % 100 >= 11 && x % 100 <= 14)
            {
                text2 = text1 + string.Format("о {0} раундов", x);
                return text2;
            }
            switch (x % 10)
            {
                case 1:
                    text2 = text1 + string.Format(" {0} раунд", x);
                    break;
                case 2:
                case 3:
                case 4:
                    text2 = text1 + string.Format("о {0} раунда", x);
                    break;
                default:
                    text2 = text1 + string.Format("о {0} раундов", x);
                    break;
            }
            return text2;
        }
    }
}
