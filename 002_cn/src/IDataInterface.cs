/// <summary>
/// Marker of the table row records that ExcelData reads; no member is called through it.
/// </summary>
public interface IDataInterface
{
}
