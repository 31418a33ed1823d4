/*
 * Stand-in for the COM calls of Windows' ole32.dll that Mono makes (CoCreateInstance), and for the
 * eDocPort printer-port driver's Port object that PdfSignPrinterProfile (032) creates through it.
 * It stands for a machine on which no printer uses the eDocPort port: the count is 0, and an index
 * past the count gives an empty name. Any other class is not registered. The DllImport of
 * "ole32.dll" is mscorlib's, so Mono finds this library as libole32.so on the library path
 * (LD_LIBRARY_PATH), not beside the program.
 */
#include <stdlib.h>
#include <string.h>

typedef struct { unsigned int data1; unsigned short data2, data3; unsigned char data4[8]; } GUID;
typedef struct Port { const struct PortVtbl *vtbl; } Port;

/* IUnknown's three functions, then the Port interface's methods in its order. */
struct PortVtbl {
    int (*QueryInterface)(Port *self, const GUID *iid, void **object);
    unsigned int (*AddRef)(Port *self);
    unsigned int (*Release)(Port *self);
    int (*GetPrintersCount)(Port *self, short *count);
    int (*GetPrinterNameFromIndex)(Port *self, short index, unsigned short **name);
};

static const GUID CLSID_Port = { 0x34023581, 0xE0C5, 0x4605, { 0xB2, 0x7E, 0x7D, 0xDD, 0x56, 0x02, 0x34, 0x2B } };
static const GUID IID_Port = { 0x29E396D6, 0xF7FF, 0x45BC, { 0xBD, 0xB6, 0xB5, 0x31, 0x67, 0xA4, 0x5F, 0x44 } };
static const GUID IID_IUnknown = { 0, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };

#define S_OK 0
#define E_NOINTERFACE ((int)0x80004002)
#define REGDB_E_CLASSNOTREG ((int)0x80040154)

static int QueryInterface(Port *self, const GUID *iid, void **object)
{
    if (memcmp(iid, &IID_IUnknown, sizeof(GUID)) && memcmp(iid, &IID_Port, sizeof(GUID))) {
        *object = 0;
        return E_NOINTERFACE;
    }
    *object = self;
    return S_OK;
}

/* The one object lives as long as the process. */
static unsigned int AddRef(Port *self)
{
    return 1;
}

static unsigned int Release(Port *self)
{
    return 1;
}

static int GetPrintersCount(Port *self, short *count)
{
    *count = 0;
    return S_OK;
}

/* A BSTR as Mono allocates and frees it: its length in bytes before the characters (none here). */
static int GetPrinterNameFromIndex(Port *self, short index, unsigned short **name)
{
    unsigned int *bstr = calloc(1, sizeof(unsigned int) + sizeof(unsigned short));

    *name = (unsigned short *)(bstr + 1);
    return S_OK;
}

static const struct PortVtbl portVtbl = { QueryInterface, AddRef, Release, GetPrintersCount, GetPrinterNameFromIndex };
static Port port = { &portVtbl };

int CoCreateInstance(const GUID *clsid, void *outer, unsigned int context, const GUID *iid, void **object)
{
    if (memcmp(clsid, &CLSID_Port, sizeof(GUID))) {
        *object = 0;
        return REGDB_E_CLASSNOTREG;
    }
    return QueryInterface(&port, iid, object);
}
