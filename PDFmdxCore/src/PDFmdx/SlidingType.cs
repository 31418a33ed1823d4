namespace PDFmdx
{
    /// <summary>
    /// The level of a field: document (not sliding), group (the repeating record, stored as
    /// "group") or subgroup (the data rows of a record, stored as "data"). The values follow the
    /// sliding list in the field properties. NoSlidingNoGroup stands for every level at once.
    /// </summary>
    public enum SlidingType
    {
        none = 0,
        None = none,
        Document = none,
        group = 1,
        Group = group,
        Sliding = group,
        SlidingGroup = group,
        X = group,
        Without_Resizing = group,
        ModernCenter = group,
        subgroup = 2,
        Subgroup = subgroup,
        Data = subgroup,
        SlidingData = subgroup,
        Y = subgroup,
        With_Resizing = subgroup,
        NoSlidingNoGroup = 3,
    }
}
