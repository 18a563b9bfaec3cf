// Stand-in for ICSharpCode.Core of the client shell: the menu command base class.
namespace ICSharpCode.Core
{
    /// <summary>
    /// 菜单命令基类
    /// </summary>
    public abstract class AbstractCommand
    {
        public abstract void Run();
    }
}
