/* Stand-in for the USB signing key's Cryp_Api.dll (a device). The "device" is the file named by
   the environment variable CRYP_API_DEVICE: its first line is the PIN, the rest the certificate.
   Signing is plain: the hash or data XOR-ed with the PIN, not RSA. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { char pin[64]; unsigned char cert[4096]; int cert_len; int logged_in; } device;

static const char *messages[] = { "OK", "no device", "wrong PIN", "not logged in", "buffer too small" };

int Crypt_OpenDevice(device **h, const char *port, const char *pwd, int type, int index)
{
    const char *path = getenv("CRYP_API_DEVICE");
    FILE *f = path ? fopen(path, "rb") : NULL;
    *h = NULL;
    if (!f) return 1;
    device *d = calloc(1, sizeof(device));
    if (!fgets(d->pin, sizeof d->pin, f)) { fclose(f); free(d); return 1; }
    d->pin[strcspn(d->pin, "\r\n")] = 0;
    d->cert_len = (int)fread(d->cert, 1, sizeof d->cert, f);
    fclose(f);
    *h = d;
    return 0;
}

int Crypt_Login(device *d, const char *pwd)
{
    if (!d) return 1;
    d->logged_in = pwd && strcmp(pwd, d->pin) == 0;
    return d->logged_in ? 0 : 2;
}

int Crypt_Logout(device *d) { if (d) d->logged_in = 0; return d ? 0 : 1; }

int Crypt_CloseDevice(device *d) { free(d); return 0; }

static int sign(device *d, const unsigned char *in, int len, unsigned char *out, int *out_len)
{
    *out_len = 0;
    if (!d) return 1;
    if (!d->logged_in) return 3;
    if (len > 4096) return 4;
    int n = (int)strlen(d->pin);
    for (int i = 0; i < len; i++) out[i] = in[i] ^ (n ? d->pin[i % n] : 0);
    *out_len = len;
    return 0;
}

int Crypt_Sign(device *d, const unsigned char *hash, int len, int algid, int key, unsigned char *sig, int *sig_len)
{
    return sign(d, hash, len, sig, sig_len);
}

int Crypt_SignData(device *d, const unsigned char *data, int len, int algid, int flags, int key, unsigned char *sig, int *sig_len)
{
    return sign(d, data, len, sig, sig_len);
}

static int read_cert(device *d, unsigned char *out, int *len)
{
    *len = 0;
    if (!d) return 1;
    memcpy(out, d->cert, d->cert_len);
    *len = d->cert_len;
    return 0;
}

int Crypt_ReadCert(device *d, int flag, unsigned char *cert, int *len) { return read_cert(d, cert, len); }

int Crypt_ClientHello(device *d, int flags, unsigned char *cert, int *len) { return read_cert(d, cert, len); }

int Crypt_GetErrorMsg(int code, char *msg, int size)
{
    const char *text = code >= 0 && code < 5 ? messages[code] : "unknown error";
    snprintf(msg, size, "%s", text);
    return 0;
}
