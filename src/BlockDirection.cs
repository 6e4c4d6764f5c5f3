/// <summary>
/// Road direction after a corner block: UP is +z, LEFT is -x, RIGHT is +x.
/// </summary>
public enum BlockDirection
{
    UP,
    LEFT,
    RIGHT
}
