/*
 * Units for expressing a time span, from days down to ticks, plus MinMax set apart at 15.
 */
namespace ProtoBuf
{
    internal enum TimeSpanScale
    {
        Days = 0, Hours = 1, Minutes = 2, Seconds = 3, Milliseconds = 4, Ticks = 5,
        MinMax = 15
    }
}
