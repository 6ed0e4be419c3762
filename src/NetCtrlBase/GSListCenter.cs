using System.Net.Sockets;
using P31RestKit;

namespace NetCtrlBase
{
}
