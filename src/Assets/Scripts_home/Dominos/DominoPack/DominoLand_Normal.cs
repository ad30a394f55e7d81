/// <summary>
/// Plain land with no setup; it only reports LandType.Normal.
/// </summary>
public class DominoLand_Normal : DominoLand
{
    public override LandType LandType => global::LandType.Normal;

    public override void Initlize(DominoPack pack)
    {
    }
}
