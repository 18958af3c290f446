/// <summary>
/// White cue ball, seven scored colours yellow through maroon, black last.
/// </summary>
public enum BallColor
{
    white,
    yellow,
    blue,
    red,
    purple,
    orange,
    green,
    maroon,
    black
}
