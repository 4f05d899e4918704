/* Stand-in for Windows' User32.dll (the Windows desktop, a host this machine lacks). It holds only
   SystemParametersInfo, which the program calls: it prints its arguments, reloads nothing and
   returns true. */
#include <stdio.h>

int SystemParametersInfo(unsigned uiAction, unsigned uiParam, unsigned pvParam, unsigned fWinIni)
{
    printf("SystemParametersInfo %u %u %u %u\n", uiAction, uiParam, pvParam, fWinIni);
    fflush(stdout);
    return 1;
}
