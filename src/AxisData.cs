/// <summary>
/// Holds an axis name and a multiply factor, both set by the constructor.
/// </summary>
public class AxisData
{
    public string AxisName;
    public float MultiplyFactor;

    public AxisData(string axisName, float multiplyFactor)
    {
        AxisName = axisName;
        MultiplyFactor = multiplyFactor;
    }
}
