using System.Net.Sockets;

// for network


namespace GameCtrl
{
}
