using Cross;

/// <summary>
/// How a rank list gives a column's value (rank_title.valueFuncAttr): from one rank row and the
/// attribute name.
/// </summary>
public delegate string _rankIndexDataObj(Variant row, string attrName);
