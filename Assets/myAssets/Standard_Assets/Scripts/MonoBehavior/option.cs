/// <summary>
/// An enum with two values, PerSecond and PerFrame.
/// </summary>
public enum option {
    PerSecond,
    PerFrame
}
