/* Stand-in for Windows' ntdll.dll on Linux (see README): process information of the calling process
   and the system version. */
#include <stdint.h>
#include <string.h>
#include <sys/utsname.h>
#include <unistd.h>
#include <stdio.h>

typedef struct {
    intptr_t exitStatus, pebBaseAddress, affinityMask, basePriority, uniqueProcessId, inheritedFromUniqueProcessId;
} PROCESS_BASIC_INFORMATION;

typedef struct {
    uint32_t size, major, minor, build, platform;
    uint16_t servicePack[128];
} RTL_OSVERSIONINFOW;

int NtQueryInformationProcess(void *process, int informationClass, void *information,
                              uint32_t length, uint32_t *returnLength)
{
    if (informationClass != 0 || length < sizeof(PROCESS_BASIC_INFORMATION))
        return (int)0xC0000003; /* STATUS_INVALID_INFO_CLASS */
    PROCESS_BASIC_INFORMATION *basic = information;
    memset(basic, 0, sizeof(*basic));
    basic->uniqueProcessId = getpid();
    basic->inheritedFromUniqueProcessId = getppid();
    if (returnLength) *returnLength = sizeof(*basic);
    return 0;
}

int RtlGetVersion(RTL_OSVERSIONINFOW *info)
{
    struct utsname name;
    int major = 0, minor = 0, build = 0;
    uname(&name);
    sscanf(name.release, "%d.%d.%d", &major, &minor, &build);
    info->major = major;
    info->minor = minor;
    info->build = build;
    info->platform = 2;
    info->servicePack[0] = 0;
    return 0;
}
