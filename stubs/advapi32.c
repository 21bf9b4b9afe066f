/*
 * Stand-in for the service control manager's part of Windows' advapi32.dll, built as libadvapi32.so
 * for Mono (mono-service takes the control manager's place). Only RegisterServiceCtrlHandlerEx.
 *
 * The control requests come on the service's standard input, one a line, "CONTROL EVENTTYPE" in decimal,
 * e.g. "1 0" (SERVICE_CONTROL_STOP) or "11 32768" (SERVICE_CONTROL_DEVICEEVENT, DBT_DEVICEARRIVAL);
 * each is handed to the registered handler with no event data.
 */
#include <pthread.h>
#include <stdio.h>

typedef int (*HANDLER_FUNCTION_EX)(int control, int eventType, void *eventData, void *context);

static HANDLER_FUNCTION_EX handler;
static void *handlerContext;

static void *read_controls(void *unused)
{
    char line[256];
    int control, eventType;
    while (fgets(line, sizeof line, stdin)) {
        if (sscanf(line, "%d %d", &control, &eventType) == 2)
            handler(control, eventType, NULL, handlerContext);
    }
    return NULL;
}

void *RegisterServiceCtrlHandlerEx(const char *serviceName, HANDLER_FUNCTION_EX handlerProc, void *context)
{
    pthread_t thread;
    handler = handlerProc;
    handlerContext = context;
    if (pthread_create(&thread, NULL, read_controls, NULL) != 0) return NULL;
    pthread_detach(thread);
    return (void *)1;
}
