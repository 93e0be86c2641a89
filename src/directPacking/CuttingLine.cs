namespace directPacking
{
    /// <summary>
    /// How ConvexCombination.getConnect joins two parts: EquerTop along the top cut line, PolyLine
    /// along the edge that follows the joined vertices.
    /// </summary>
    public enum CuttingLine
    {
        EquerTop,
        PolyLine
    }
}
