namespace EnhancedUI
{
    #region Delegates
    /// <summary>
    /// Signature of the event to check for item selection
    /// </summary>
    public delegate void ItemSelectedDelegate(ListItemBase listItemBase);

    /// <summary>
    /// Signature of the event marking an item selected with an int as an argument
    /// </summary>
    public delegate void ItemSelectedIntDelegate(ListItemBase listItemBase, int arg);

    /// <summary>
    /// Signature of the event marking an item selected with a float as an argument
    /// </summary>
    public delegate void ItemSelectedFloatDelegate(ListItemBase listItemBase, float arg);

    /// <summary>
    /// Signature of the event marking an item selected with a string as an argument
    /// </summary>
    public delegate void ItemSelectedStringDelegate(ListItemBase listItemBase, string arg);
    #endregion
}
