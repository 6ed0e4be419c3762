// The namespace Paladin.Network, which CUBillingAndroidManager imports; nothing in it is called.
namespace Paladin.Network
{
}
