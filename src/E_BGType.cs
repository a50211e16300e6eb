/// <summary>
/// Kind of a rocket game background piece. Set in the editor only; no code reads a value.
/// </summary>
public enum E_BGType
{
}
