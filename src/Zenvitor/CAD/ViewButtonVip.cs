namespace Zenvitor.CAD
{
    /// <summary>
    /// Toolbar button for a feature of the full version: its caption is yellow until the account
    /// is activated, like MeasureButtonVip's.
    /// </summary>
    public class ViewButtonVip : ViewButton
    {
        public ViewButtonVip()
        {
            IsVip = !Account.IsActived;
            Account.PassportActivatedStatusChanged += () =>
            {
                IsVip = !Account.IsActived;
                Invalidate();
            };
        }
    }
}
