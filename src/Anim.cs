namespace Anim
{
}
