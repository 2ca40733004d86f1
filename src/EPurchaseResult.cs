public enum EPurchaseResult
{
    /// <summary>
    /// Purchased is 0, Cancelled 1 and PurchasingUnavailable 2.
    /// </summary>
    Purchased,
    Cancelled,
    PurchasingUnavailable
}
