// Namespaces that QuickLevelUp_mono imports; it uses no name from them.
namespace Games.GlobalDefine
{
}

namespace Games.UserInfo
{
}
