public enum AskType
{
    Yes,
    YesNoCancel,
}

// The dialogs answer Yes; the callers of the buy and quit flows read it as OK or Button2.
public enum AskResult
{
    Cancel,
    Yes,
    No,
    OK = Yes,
    Button2 = Yes,
}

public enum AskMode
{
    Message,
    BuyStage,
    BuyCharacter,
}
