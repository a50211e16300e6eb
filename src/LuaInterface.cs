namespace LuaInterface
{
}
