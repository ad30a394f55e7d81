/// <summary>
/// Forward dash land; Initlize binds the DashIndicator on this object to the pack so StartIndicator
/// can play it.
/// </summary>
public class DominoLand_Dash : DominoLand
{
    public override LandType LandType => global::LandType.Dash;

    public DashIndicator dashIndicator;

    public override void Initlize(DominoPack pack)
    {
        dashIndicator = GetComponent<DashIndicator>();

        dashIndicator.Initlize(pack, this);     
    }
}
