/*
 * Stand-in for the device notification functions of Windows' user32.dll, built as libuser32.so for Mono.
 * Device arrivals reach the service through the control manager's stand-in (advapi32.c), so a registration
 * here only hands back a handle.
 */
void *RegisterDeviceNotification(void *recipient, void *notificationFilter, int flags)
{
    return (void *)1;
}

int UnregisterDeviceNotification(void *handle)
{
    return 1;
}
