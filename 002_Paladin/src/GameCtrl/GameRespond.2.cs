using P31RestKit;
using GameCtrl;
using Paladin;
using Paladin.Game;

namespace GameCtrl
{
}
