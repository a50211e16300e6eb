/// <summary>
/// Item prefab of a collect mission, Mode/Collect/Objs/&lt;name&gt;.
/// </summary>
public enum E_CollectObjType
{
    ZaWu34=0,

    GanLanQiu,
}
