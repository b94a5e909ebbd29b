namespace Poly2Tri
{
    public enum Orientation
    {
        CW,
        CCW,
        Collinear
    }

    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon
    }

    /// <summary>
    /// Algorithm to use when triangulating
    /// </summary>
    public enum TriangulationAlgorithm
    {
        /// <summary>
        /// This is the sole member, so any value of this enum is DTSweep.
        /// </summary>
        DTSweep
    }

}
