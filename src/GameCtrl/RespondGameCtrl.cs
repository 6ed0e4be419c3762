using System.Net.Sockets;
using P31RestKit;

using NetBase;
using GameCtrl;

namespace GameCtrl
{
}
