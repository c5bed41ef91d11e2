/* Stand-in for Windows kernel32's SetConsoleCtrlHandler, so the server's [DllImport("Kernel32")] resolves under Mono.
   SIGINT (CTRL_C_EVENT), SIGHUP (CTRL_CLOSE_EVENT) and SIGTERM (CTRL_SHUTDOWN_EVENT) are passed through a pipe to
   a watcher thread that calls the registered handlers (newest first), as Windows calls them on its own thread. */
#include <pthread.h>
#include <signal.h>
#include <string.h>
#include <unistd.h>

typedef int (*PHANDLER_ROUTINE)(unsigned int ctrlType);

#define MAX_HANDLERS 16
static PHANDLER_ROUTINE handlers[MAX_HANDLERS];
static int handlerCount = 0;
static int signalPipe[2] = { -1, -1 };
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void on_signal(int sig)
{
    unsigned char s = (unsigned char)sig;
    if (write(signalPipe[1], &s, 1) < 0)
    {
        /* nothing to do in a signal handler */
    }
}

static void *watcher(void *arg)
{
    unsigned char s;
    (void)arg;
    while (read(signalPipe[0], &s, 1) == 1)
    {
        unsigned int ctrlType = s == SIGINT ? 0u : s == SIGHUP ? 2u : 6u;
        int handled = 0;
        pthread_mutex_lock(&lock);
        for (int i = handlerCount - 1; i >= 0 && !handled; i--)
        {
            handled = handlers[i](ctrlType);
        }
        pthread_mutex_unlock(&lock);
        if (s != SIGINT || !handled)
        {
            _exit(128 + s);
        }
    }
    return 0;
}

static void install(void)
{
    pthread_t thread;
    struct sigaction sa;
    if (signalPipe[0] >= 0 || pipe(signalPipe) != 0)
    {
        return;
    }
    pthread_create(&thread, 0, watcher, 0);
    pthread_detach(thread);
    memset(&sa, 0, sizeof(sa));
    sa.sa_handler = on_signal;
    sigaction(SIGINT, &sa, 0);
    sigaction(SIGTERM, &sa, 0);
    sigaction(SIGHUP, &sa, 0);
}

int SetConsoleCtrlHandler(PHANDLER_ROUTINE handler, int add)
{
    int result = 0;
    if (handler == 0)
    {
        return 1;
    }
    pthread_mutex_lock(&lock);
    if (add)
    {
        if (handlerCount < MAX_HANDLERS)
        {
            handlers[handlerCount++] = handler;
            result = 1;
        }
    }
    else
    {
        for (int i = 0; i < handlerCount; i++)
        {
            if (handlers[i] == handler)
            {
                handlers[i] = handlers[--handlerCount];
                result = 1;
                break;
            }
        }
    }
    pthread_mutex_unlock(&lock);
    if (add && result)
    {
        install();
    }
    return result;
}
