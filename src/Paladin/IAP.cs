// The namespace Paladin.IAP, which CUBillingAndroidManager imports; nothing in it is called.
namespace Paladin.IAP
{
}
