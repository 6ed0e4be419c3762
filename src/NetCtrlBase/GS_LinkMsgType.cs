using P31RestKit;

namespace NetCtrlBase
{
}
