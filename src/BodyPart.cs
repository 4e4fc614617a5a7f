/// <summary>
/// The GameObj of one part of a snake; the head is part 0.
/// </summary>
public class BodyPart : GameObj
{
}
