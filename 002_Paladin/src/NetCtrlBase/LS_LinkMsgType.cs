namespace NetCtrlBase
{
}
