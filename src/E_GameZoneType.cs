/// <summary>
/// Row index into MapAIGenerateDataList; no zone is named in code.
/// </summary>
public enum E_GameZoneType
{
}
