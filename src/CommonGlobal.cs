namespace Common.Global
{
}
