/// <summary>
/// Types of animations cancelation.
/// </summary>
public enum CancelationType
{
    /// <summary>
    /// The animation stops and the new animation begin after a blend.
    /// </summary>
    BUFFER,

    /// <summary>
    /// The animation stops and the new animation begin.
    /// All transform is set to default and animation is randomized.
    /// </summary>
    INSTANT,

    /// <summary>
    /// The animation only change when the current animation finish the loop.
    /// </summary>
    NONE
}
