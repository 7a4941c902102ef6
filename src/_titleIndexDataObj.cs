/// <summary>
/// How a rank list gives a column's title (rank_title.titleFuncAttr): from the attribute name.
/// </summary>
public delegate string _titleIndexDataObj(string attrName);
