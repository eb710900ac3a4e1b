namespace Quarotec.CAD.Controls
{
    /// <summary>
    /// A row of the measure pop-up that every account may use: MeasureButtonVip's look with the
    /// plain caption.
    /// </summary>
    public class MeasureButton : Zenvitor.CAD.MeasureButtonVip
    {
        protected override bool Unlocked
        {
            get { return true; }
        }
    }
}
