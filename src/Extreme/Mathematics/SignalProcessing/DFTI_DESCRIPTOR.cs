namespace Extreme.Mathematics.SignalProcessing
{
    /// <summary>
    /// The opaque native descriptor of a transform; it is only handled through pointers.
    /// </summary>
    struct DFTI_DESCRIPTOR
    {
    }
}
