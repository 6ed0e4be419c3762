using System.Net.Sockets;

// for network

using P31RestKit;
using Paladin;
using Paladin.Game;

namespace GameCtrl
{
}
