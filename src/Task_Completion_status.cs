/// <summary>
/// A completion status whose only value is FINISH.
/// </summary>
public enum Task_Completion_status
{
    FINISH
}
