namespace Pelretix.Ts.Core
{
    /// <summary>
    /// Plain dashboard with no controls, placed left of, right of and above the piano.
    /// </summary>
    public class TsDashBottomLeft : TsDashboard
    {
        public TsDashBottomLeft(TsController controller)
            : base(controller)
        {
        }
    }
}
