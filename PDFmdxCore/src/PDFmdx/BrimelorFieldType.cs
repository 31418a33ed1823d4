namespace PDFmdx
{
    /// <summary>
    /// The kind of value a field holds. The first eight follow the order of the type list in the
    /// field properties; names that stand for the same kind share its value. The template XML
    /// stores the name and reads it back with Enum.Parse, so every name below is accepted there.
    /// </summary>
    public enum BrimelorFieldType
    {
        text = 0,
        Text = text,
        Normal = text,
        Numeric = 1,
        Number = Numeric,
        Date = 2,
        Barcode = 3,
        BarCode = Barcode,
        barcode = Barcode,
        Filename = 4,
        Page = Filename,
        tpCustomText = 5,
        Custom = tpCustomText,
        CUSTOM = tpCustomText,
        Copy = tpCustomText,
        tpDatetime = 6,
        Image = 7,
        Alpha = 8,
        NumericAlpha = 9,
        SqlVariable = 10,
        Composite = 11,
        Multiple = 12,
        InputCheckbox = 13,
        OutputPageDate = 14,
        OutputPageNumber = 15,
    }
}
