/*
 * Options that set where ComponentManager layers a component and whether events fall through it.
 */
namespace Evtero
{
    //序列化时是0则使用Normal，缺省时为节省空间也是输入0。
    //因此，Normal也必须为0.
    public enum Mode
    {
        Normal              =   0,
        AlwaysTop           =   1,
        Modal               =   2
    }

    public struct ComponentOption
    {
        public Mode Mode;

        /// <summary>
        /// SendEvent reads this only for non-Modal entries.
        /// </summary>
        public bool Transparent;

        public static readonly ComponentOption Normal = new ComponentOption()
        {
            Mode = Evtero.Mode.Normal,
            Transparent = true
        };
    }
}
