/// <summary>
/// Backward dash land; Initlize binds the DashIndicator on this object to the pack so
/// StartIndicator can play it.
/// </summary>
public class DominoLand_BackDash : DominoLand
{
    public override LandType LandType => global::LandType.BackDash;
    public DashIndicator dashIndicator;

    public override void Initlize(DominoPack pack)
    {
        dashIndicator = GetComponent<DashIndicator>();

        dashIndicator.Initlize(pack, this);
    }
}
