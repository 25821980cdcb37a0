/* Stand-in for the USB key's decodecert.dll (a device library): GetCertInfo hands back the first
   InfoNum bytes of the certificate it is given, or all of them, as its plain "info". */
#include <string.h>

int GetCertInfo(int info, const unsigned char *cert, int cert_len, int *result, int *result_len, unsigned char *out)
{
    int n = info > 0 && info < cert_len ? info : cert_len;
    if (n > 512) n = 512;
    memcpy(out, cert, n);
    *result = 0;
    *result_len = n;
    return 0;
}
