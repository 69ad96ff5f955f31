/* Stand-in for the two Windows libraries the program calls through DllImport: winmm
   (timeBeginPeriod, timeEndPeriod: no-ops here) and Kernel32.dll (QueryPerformanceFrequency,
   QueryPerformanceCounter: a monotonic nanosecond clock). App.config maps both onto this file. */
#include <time.h>

void timeBeginPeriod(int t) { (void)t; }

void timeEndPeriod(int t) { (void)t; }

int QueryPerformanceFrequency(long long *count)
{
    *count = 1000000000LL;
    return 1;
}

int QueryPerformanceCounter(long long *count)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    *count = (long long)ts.tv_sec * 1000000000LL + ts.tv_nsec;
    return 1;
}
