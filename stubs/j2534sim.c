/*
 * j2534sim.c - a stand-in for the Tactrix OpenPort 2.0 (op20pt32.dll) and Volvo UWA020
 * (v3p04P32.dll) SAE J2534-1 v04.04 PassThru DLLs, with a simulated OBD-II vehicle, for
 * running CanApp on Linux (Mono) without hardware. Mono resolves DllImport("op20pt32.dll")
 * to libop20pt32.so and DllImport("v3p04P32.dll") to libv3p04P32.so; the Makefile builds
 * this one file into both (each library is then a device of its own).
 *
 * Structures as CanApp declares them (src/passthru.cs) on 64-bit Linux:
 * every C# int/uint is int32, pointers are 8 bytes. PASSTHRU_MSG = 6 x uint32 + Data[4128];
 * SCONFIG_LIST has its pointer at offset 8; SBYTE_ARRAY is the app's inline form
 * {uint32 bytes; uint8 data[64]}, not J2534's {NumOfBytes; BytePtr}.
 *
 * Device: id 1, one channel at a time (protocols 3 ISO9141, 4 ISO14230, 5 CAN, 6 ISO15765).
 * A written message is looped back when LOOPBACK is 1 (RxStatus TX_MSG_TYPE; loopback copies
 * skip the filters) and handed to the ECU at once; its answers go through the filters into
 * the receive queue. A message is received when it matches a pass or flow-control filter and
 * no block filter (no filter: nothing); segmented ISO15765 messages need a flow-control filter
 * both ways. GetLastError gives the text of the calling thread's last call.
 *
 * Vehicle: one engine ECU, values moving with the time since the library was loaded.
 *   CAN 11-bit: requests to 0x7DF (functional) and 0x7E0 (physical), answers from 0x7E8.
 *   CAN 29-bit (connect flag CAN_29BIT_ID): 0x18DB33tt and 0x18DA10tt -> 0x18DAtt10
 *   (tt = tester address, normally F1). ISO15765: Data = 4-byte id + whole payload.
 *   CAN: id + 8 frame bytes, single frames only (PCI length byte first); answers cut to
 *   7 bytes, padded with 0x55. Periodic frames 0x0C9 / 0x1A0 / 0x3E9 every 100/150/200 ms.
 *   ISO9141: request 68 6A F1, answer 48 6B 10; FIVE_BAUD_INIT to 0x33 -> key bytes 08 08.
 *   ISO14230: request C0|len 33 src or 80|len 10 src (len 0: a length byte follows),
 *   answer 80|len src 10; FAST_INIT C1 33 F1 81 -> 83 F1 10 C1 EF 8F.
 *   K-line checksum (sum & 0xFF): with ISO9141_NO_CHECKSUM the application sends it and
 *   gets it; without, the device adds it on sending and strips it on receiving.
 *   Services: 01, 02, 03, 04, 07, 09, 0A, 22 (DIDs 1001, 1002), SSM AA / A8, 81 (ISO14230).
 */
#include <errno.h>
#include <math.h>
#include <pthread.h>
#include <stdarg.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <time.h>

#define API __attribute__((visibility("default")))

typedef struct {
    uint32_t ProtocolID, RxStatus, TxFlags, Timestamp, DataSize, ExtraDataIndex;
    uint8_t Data[4128];
} MSG;
typedef struct { uint32_t Parameter, Value; } SCONFIG;
typedef struct { uint32_t NumOfParams; SCONFIG *ConfigPtr; } SCONFIG_LIST;
typedef struct { uint32_t bytes; uint8_t data[64]; } SBYTE_ARRAY;
_Static_assert(sizeof(MSG) == 4152 && offsetof(MSG, Data) == 24, "PASSTHRU_MSG layout");
_Static_assert(offsetof(SCONFIG_LIST, ConfigPtr) == 8, "SCONFIG_LIST layout");

#define ERRORS X(STATUS_NOERROR) X(ERR_NOT_SUPPORTED) X(ERR_INVALID_CHANNEL_ID) X(ERR_INVALID_PROTOCOL_ID) \
    X(ERR_NULL_PARAMETER) X(ERR_INVALID_IOCTL_VALUE) X(ERR_INVALID_FLAGS) X(ERR_FAILED) X(ERR_DEVICE_NOT_CONNECTED) \
    X(ERR_TIMEOUT) X(ERR_INVALID_MSG) X(ERR_INVALID_TIME_INTERVAL) X(ERR_EXCEEDED_LIMIT) X(ERR_INVALID_MSG_ID) \
    X(ERR_DEVICE_IN_USE) X(ERR_INVALID_IOCTL_ID) X(ERR_BUFFER_EMPTY) X(ERR_BUFFER_FULL) X(ERR_BUFFER_OVERFLOW) \
    X(ERR_PIN_INVALID) X(ERR_CHANNEL_IN_USE) X(ERR_MSG_PROTOCOL_ID) X(ERR_INVALID_FILTER_ID) X(ERR_NO_FLOW_CONTROL) \
    X(ERR_NOT_UNIQUE) X(ERR_INVALID_BAUDRATE) X(ERR_INVALID_DEVICE_ID)          /* src/Api/J2534_Error.cs */
#define X(e) e,
enum { ERRORS };
#undef X
#define X(e) #e,
static const char *const errnames[] = { ERRORS };
#undef X

enum { ISO9141 = 3, ISO14230, CAN, ISO15765 };              /* protocol ids */
enum { CAN_29BIT_ID = 0x100, NO_CHECKSUM = 0x200, CAN_ID_BOTH = 0x800 }; /* connect flags */
enum { TX_MSG_TYPE = 1, RX_29BIT = 0x100 };                  /* RxStatus bits */
enum { PASS = 1, BLOCK, FLOW };                              /* filter types */
enum { GET_CONFIG = 1, SET_CONFIG, READ_VBATT, FIVE_BAUD_INIT, FAST_INIT, CLEAR_TX = 7,
       CLEAR_RX, CLEAR_PERIODIC, CLEAR_FILTERS, CLEAR_FUNCT, ADD_FUNCT, DEL_FUNCT,
       READ_PROG_VOLTAGE };                                  /* ioctl ids */
enum { DATA_RATE = 1, LOOPBACK = 3, NPARAM = 38 };           /* config parameters 1..37 */
enum { DEVICE_ID = 1, MAXF = 32, MAXP = 10, QN = 256 };

typedef struct { int id, type; uint32_t n; uint8_t mask[12], pat[12], flow[12]; } FILTER;
typedef struct { int id; uint32_t ms; double due; MSG msg; } PERIODIC;

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;   /* all state below */
static pthread_mutex_t openclose = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t rxcv;                               /* receive queue changed */
static __thread char lasterr[80];
static double t0;                                         /* engine start */

static struct { int open, run; pthread_t thr; double t_open; uint32_t progmv; } dev;
static struct {
    int id, proto, is29, src, nextid, nfunct, qh, qn;
    uint32_t flags, cfg[NPARAM];
    uint8_t funct[32];
    double busdue[3];
    FILTER f[MAXF];
    PERIODIC p[MAXP];
    MSG q[QN];
} ch;
static int next_chid = 2;

/* ECU memory: DTCs, freeze frame, time of the last clear (seconds since engine start);
   each PassThruOpen finds the vehicle as it was first made (a new vehicle on the bench) */
typedef struct { int nst, npd, npm, ff; uint16_t st[4], pd[4], pm[4], ffdtc; double tclear; } ECU;
static const ECU ecu0 = { 2, 1, 1, 1, { 0x0133, 0x0300 }, { 0x0171 }, { 0x0133 }, 0x0300, -1e9 };
static ECU ecu;
#define FF_T 95.0                     /* the freeze frame holds the state at this time */

static const uint8_t VIN[17] = "1SIMCANAPP0000001";
static const uint8_t CALID[16] = "CANAPPSIM-01";     /* 12 characters, padded with 00 */
static const uint8_t SSM_ID[8] = { 0xA2, 0x10, 0x11, 0x5A, 0x42, 0x01, 0x4C, 0x07 }; /* ECU id, ROM id */
static const uint8_t m01[] = { 0x01, 0x03, 0x04, 0x05, 0x06, 0x07, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F,
    0x10, 0x11, 0x13, 0x1C, 0x1F, 0x21, 0x2F, 0x33, 0x42, 0x46, 0x5C };
static const uint8_t m02[] = { 0x02, 0x04, 0x05, 0x0C, 0x0D };
static const uint8_t m09[] = { 0x02, 0x04, 0x06, 0x08 };
/* SSM capability bits (byte * 8 + 7 - bit, Utils.capabilities) of the addresses ssm_read knows */
static const uint8_t ssm_caps[] = { 0, 1, 2, 3, 6, 7, 8, 9, 10, 11, 12, 16, 97, 100 };

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

__attribute__((constructor)) static void init(void)
{
    pthread_condattr_t a;
    pthread_condattr_init(&a);
    pthread_condattr_setclock(&a, CLOCK_MONOTONIC);
    pthread_cond_init(&rxcv, &a);
    t0 = now();
}

/* Sets the thread's last-error text and returns code. */
static int ret(int code, const char *fmt, ...)
{
    int k = snprintf(lasterr, sizeof lasterr, "%s", errnames[code]);
    if (fmt) {
        va_list ap;
        va_start(ap, fmt);
        k += snprintf(lasterr + k, sizeof lasterr - k, ": ");
        vsnprintf(lasterr + k, sizeof lasterr - k, fmt, ap);
        va_end(ap);
    }
    return code;
}

static uint8_t u8(double v) { return v < 0 ? 0 : v > 255 ? 255 : (uint8_t)(v + 0.5); }
static int put16(uint8_t *o, double v)
{
    unsigned x = v < 0 ? 0 : v > 65535 ? 65535 : (unsigned)(v + 0.5);
    o[0] = x >> 8; o[1] = x;
    return 2;
}
static int put32(uint8_t *o, uint32_t x)
{
    o[0] = x >> 24; o[1] = x >> 16; o[2] = x >> 8; o[3] = x;
    return 4;
}
static uint32_t get32(const uint8_t *d) { return (uint32_t)d[0] << 24 | d[1] << 16 | d[2] << 8 | d[3]; }
static uint8_t sum(const uint8_t *d, int n) { uint8_t s = 0; while (n--) s += *d++; return s; }
static uint32_t crc32(const uint8_t *p, int n)
{
    uint32_t c = ~0u;
    while (n--) {
        c ^= *p++;
        for (int k = 0; k < 8; k++) c = c >> 1 ^ (0xEDB88320u & -(c & 1));
    }
    return ~c;
}

/* ---------------------------------------------------------------- vehicle state */

typedef struct { double rpm, speed, load, thr, map, maf, adv, cool, oil, iat, stft, ltft, fuel, volts; } STATE;

/* The engine at t seconds after start: a 40 s drive cycle between idle and ~110 km/h, warming up. */
static void state_at(double t, STATE *s)
{
    double w = 0.5 - 0.5 * cos(2 * M_PI * t / 40);
    s->rpm = 800 + 2600 * w + 30 * sin(2.3 * t);
    s->speed = 110 * w;
    s->load = 18 + 62 * w;
    s->thr = 14 + 55 * w + 2 * sin(1.1 * t);
    s->map = 28 + 70 * w;
    s->maf = 2.5 + 45 * w;
    s->adv = 12 + 10 * sin(2 * M_PI * t / 17);
    s->cool = 90 - 72 * exp(-t / 240);
    s->oil = 96 - 78 * exp(-t / 400);
    s->iat = 28 + 6 * sin(2 * M_PI * t / 180);
    s->stft = 4 * sin(2 * M_PI * t / 7);
    s->ltft = 2.3;
    s->fuel = fmax(5, 68 - t / 60);
    s->volts = 12.6 + 0.1 * sin(2 * M_PI * t / 11);
}

/* km driven since engine start: the integral of the speed above */
static double km(double t) { return (55 * t - 55 * 40 / (2 * M_PI) * sin(2 * M_PI * t / 40)) / 3600; }

/* Mode 01/02 data bytes of a PID; returns their count. */
static int pid_data(int pid, double t, const STATE *s, uint8_t *o)
{
    int mil = ecu.nst > 0;
    switch (pid) {
    case 0x01: /* MIL + DTC count; misfire/fuel/components; catalyst, evap, O2, O2 heater */
        o[0] = mil << 7 | ecu.nst; o[1] = 0x07; o[2] = 0x65;
        o[3] = t - ecu.tclear < 120 ? 0x65 : 0x00;   /* incomplete for 2 minutes after a clear */
        return 4;
    case 0x03: o[0] = s->cool > 60 ? 0x02 : 0x01; o[1] = 0; return 2; /* closed / open loop */
    case 0x04: o[0] = u8(s->load * 2.55); return 1;
    case 0x05: o[0] = u8(s->cool + 40); return 1;
    case 0x06: o[0] = u8(s->stft * 1.28 + 128); return 1;
    case 0x07: o[0] = u8(s->ltft * 1.28 + 128); return 1;
    case 0x0B: o[0] = u8(s->map); return 1;
    case 0x0C: return put16(o, s->rpm * 4);
    case 0x0D: o[0] = u8(s->speed); return 1;
    case 0x0E: o[0] = u8(s->adv * 2 + 128); return 1;
    case 0x0F: o[0] = u8(s->iat + 40); return 1;
    case 0x10: return put16(o, s->maf * 100);
    case 0x11: o[0] = u8(s->thr * 2.55); return 1;
    case 0x13: o[0] = 0x03; return 1;                  /* bank 1 sensors 1 and 2 */
    case 0x1C: o[0] = 0x03; return 1;                  /* OBD and OBD-II */
    case 0x1F: return put16(o, t);
    case 0x21: return put16(o, mil ? 42 + km(t) : 0);
    case 0x2F: o[0] = u8(s->fuel * 2.55); return 1;
    case 0x33: o[0] = 101; return 1;                   /* kPa */
    case 0x42: return put16(o, s->volts * 1000);
    case 0x46: o[0] = 18 + 40; return 1;
    case 0x5C: o[0] = u8(s->oil + 40); return 1;
    }
    return 0;
}

/* A PID is supported when listed; a bitmap PID (00, 20, 40 ...) when 00 or a later PID is listed. */
static int supported(const uint8_t *set, int n, int pid)
{
    for (int i = 0; i < n; i++)
        if (set[i] == pid || (pid % 0x20 == 0 && set[i] > pid)) return 1;
    return pid == 0;
}

/* Bitmap of set for PIDs base+1 .. base+0x20; the last bit chains to the next bitmap. */
static int bitmap(const uint8_t *set, int n, int base, uint8_t *o)
{
    uint32_t bm = 0;
    for (int i = 0; i < n; i++)
        if (set[i] > base) bm |= set[i] <= base + 0x20 ? 1u << (base + 0x20 - set[i]) : 1u;
    return put32(o, bm);
}

/* In-use performance tracking: OBDCOND, IGNCNTR, then COMP/COND of CAT1, CAT2, O2S1, O2S2,
 * EGR, AIR, EVAP, SO2S1, SO2S2 (only the monitors of PID 01 byte C run: CAT1, O2S1, EVAP, SO2S1). */
static unsigned ipt(int i)
{
    if (i < 2) return i ? 845 : 311;
    int m = (i - 2) / 2;
    unsigned cond = 0xC5 >> m & 1 ? 311 - 9 * m : 0;
    return i % 2 ? cond : cond * (40 + 7 * m) / 100;
}

/* Subaru SSM memory: one byte per 3-byte address, 0 when unknown. */
static uint8_t ssm_read(uint32_t a, const STATE *s)
{
    switch (a) {
    case 0x07: return u8(s->load * 2.55);
    case 0x08: return u8(s->cool + 40);
    case 0x09: return u8(s->stft * 1.28 + 128);
    case 0x0A: return u8(s->ltft * 1.28 + 128);
    case 0x0D: return u8(s->map * 0.145038 * 255 / 37);    /* x * 37 / 255 psi */
    case 0x0E: return (unsigned)(s->rpm * 4) >> 8;
    case 0x0F: return (unsigned)(s->rpm * 4) & 0xFF;
    case 0x10: return u8(s->speed);
    case 0x11: return u8(s->adv * 2 + 128);
    case 0x12: return u8(s->iat + 40);
    case 0x13: return (unsigned)(s->maf * 100) >> 8;
    case 0x14: return (unsigned)(s->maf * 100) & 0xFF;
    case 0x15: return u8(s->thr * 2.55);
    case 0x1C: return u8(s->volts * 12.5);                 /* 0.08 V per bit */
    case 0x121: return 0x08 | (s->thr < 20 ? 0x40 : 0);    /* ignition switch, idle switch */
    }
    return 0;
}

/* ---------------------------------------------------------------- channel */

static void stamp(MSG *m) { m->Timestamp = (uint32_t)((now() - dev.t_open) * 1e6); }

static int passes(const MSG *m)
{
    int ok = 0, seg = ch.proto == ISO15765 && m->DataSize > 11;
    for (int i = 0; i < MAXF; i++) {
        const FILTER *f = &ch.f[i];
        uint32_t j = 0;
        if (!f->id || m->DataSize < f->n || (seg && f->type == PASS)) continue;
        while (j < f->n && !((m->Data[j] ^ f->pat[j]) & f->mask[j])) j++;
        if (j < f->n) continue;
        if (f->type == BLOCK) return 0;
        ok = 1;
    }
    return ok;
}

/* Puts a message into the receive queue (dropping the oldest when full). */
static void deliver(MSG *m, int loopback)
{
    if (!loopback && !passes(m)) return;
    stamp(m);
    if (ch.qn == QN) { ch.qh = (ch.qh + 1) % QN; ch.qn--; }
    ch.q[(ch.qh + ch.qn++) % QN] = *m;
    pthread_cond_broadcast(&rxcv);
}

/* Wraps an ECU answer for the channel's protocol. */
static void frame(MSG *m, const uint8_t *p, int n)
{
    uint8_t *d = m->Data;
    int k = 0;
    memset(m, 0, offsetof(MSG, Data));
    m->ProtocolID = ch.proto;
    if (ch.proto == CAN || ch.proto == ISO15765) {
        k = put32(d, ch.is29 ? 0x18DA0010u | ch.src << 8 : 0x7E8);
        m->RxStatus = ch.is29 ? RX_29BIT : 0;
        if (ch.proto == CAN) {
            if (n > 7) n = 7;
            d[k++] = n;
            memset(d + k, 0x55, 7);
            memcpy(d + k, p, n);
            k += 7;
        } else {
            memcpy(d + k, p, n);
            k += n;
        }
    } else {
        if (n > 255) n = 255;
        if (ch.proto == ISO9141) {
            d[k++] = 0x48; d[k++] = 0x6B; d[k++] = 0x10;
        } else {
            d[k++] = n < 64 ? 0x80 | n : 0x80; d[k++] = ch.src; d[k++] = 0x10;
            if (n >= 64) d[k++] = n;
        }
        memcpy(d + k, p, n);
        k += n;
        if (ch.flags & NO_CHECKSUM) { d[k] = sum(d, k); k++; }
    }
    m->DataSize = k;
}

static void respond(const uint8_t *p, int n)
{
    MSG m;
    frame(&m, p, n);
    deliver(&m, 0);
}

static void nrc(int sid, int code)
{
    const uint8_t r[3] = { 0x7F, sid, code };
    respond(r, 3);
}

/* ---------------------------------------------------------------- the ECU */

#define NRC(code) do { nrc(sid, code); return; } while (0)

/* Answers one request (service id first, no header). Unknown services stay silent. */
static void ecu_request(const uint8_t *q, int n)
{
    uint8_t r[600];
    int k = 1, i, sid = q[0];
    double t = now() - t0;
    STATE s;

    if (n > 255) return;
    r[0] = sid + 0x40;
    switch (sid) {
    case 0x01:
        if (n < 2 || n > 7) NRC(0x13);
        state_at(t, &s);
        for (i = 1; i < n; i++)
            if (supported(m01, sizeof m01, q[i])) {
                r[k++] = q[i];
                k += q[i] % 0x20 ? pid_data(q[i], t, &s, r + k) : bitmap(m01, sizeof m01, q[i], r + k);
            }
        if (k == 1) return;
        break;
    case 0x02: /* pairs of PID and frame number; only frame 0 is stored */
        if (n < 3 || n > 7 || n % 2 == 0) NRC(0x13);
        state_at(FF_T, &s);
        for (i = 1; i < n; i += 2) {
            int pid = q[i];
            if (q[i + 1] || !(pid == 0 || pid == 2 || (ecu.ff && supported(m02, sizeof m02, pid)))) continue;
            r[k++] = pid;
            r[k++] = 0;
            if (pid == 0) k += ecu.ff ? bitmap(m02, sizeof m02, 0, r + k) : put32(r + k, 0);
            else if (pid == 2) k += put16(r + k, ecu.ff ? ecu.ffdtc : 0);
            else k += pid_data(pid, FF_T, &s, r + k);
        }
        if (k == 1) return;
        break;
    case 0x03: case 0x07: case 0x0A: {
        const uint16_t *l = sid == 3 ? ecu.st : sid == 7 ? ecu.pd : ecu.pm;
        int m = sid == 3 ? ecu.nst : sid == 7 ? ecu.npd : ecu.npm;
        if (n != 1) NRC(0x13);
        if (ch.proto == CAN || ch.proto == ISO15765) {   /* 43 count dtc... */
            r[k++] = m;
            for (i = 0; i < m; i++) k += put16(r + k, l[i]);
            break;
        }
        for (i = 0; i == 0 || i < m; i += 3) {           /* K-line: 3 DTCs a frame, 0000 padded */
            k = 1;
            for (int j = 0; j < 3; j++) k += put16(r + k, i + j < m ? l[i + j] : 0);
            respond(r, k);
        }
        return;
    }
    case 0x04:
        if (n != 1) NRC(0x13);
        ecu.nst = ecu.npd = ecu.ff = 0;
        ecu.tclear = t;
        break;
    case 0x09:
        if (n != 2) NRC(0x13);
        r[k++] = q[1];
        switch (q[1]) {
        case 0x00: k += bitmap(m09, sizeof m09, 0, r + k); break;
        case 0x02: r[k++] = 1; memcpy(r + k, VIN, 17); k += 17; break;
        case 0x04: r[k++] = 1; memcpy(r + k, CALID, 16); k += 16; break;
        case 0x06: r[k++] = 1; k += put32(r + k, crc32(CALID, 16)); break;
        case 0x08: r[k++] = 20; for (i = 0; i < 20; i++) k += put16(r + k, ipt(i)); break;
        default: NRC(0x12);
        }
        break;
    case 0x22:
        if (n < 3 || n % 2 == 0) NRC(0x13);
        state_at(t, &s);
        for (i = 1; i < n; i += 2) {
            int did = q[i] << 8 | q[i + 1];
            r[k++] = q[i];
            r[k++] = q[i + 1];
            if (did == 0x1001) r[k++] = u8(s.oil + 40);
            else if (did == 0x1002) k += put16(r + k, s.volts * 1000);
            else NRC(0x31);
        }
        break;
    case 0xAA: /* SSM init: ECU id, ROM id, 48 capability bytes */
        if (n != 1) NRC(0x13);
        memcpy(r + k, SSM_ID, 8);
        memset(r + k + 8, 0, 48);
        for (i = 0; i < (int)sizeof ssm_caps; i++) r[k + 8 + ssm_caps[i] / 8] |= 0x80 >> ssm_caps[i] % 8;
        k += 56;
        break;
    case 0xA8: /* SSM read: A8 00 then 3-byte addresses */
        if (n < 5 || (n - 2) % 3) NRC(0x13);
        state_at(t, &s);
        for (i = 2; i < n; i += 3) r[k++] = ssm_read((uint32_t)q[i] << 16 | q[i + 1] << 8 | q[i + 2], &s);
        break;
    case 0x81: /* ISO14230 StartCommunication: key bytes EF 8F */
        if (ch.proto != ISO14230) return;
        r[k++] = 0xEF;
        r[k++] = 0x8F;
        break;
    default:
        return;
    }
    respond(r, k);
}

/* Finds the payload of a K-line message (header checked, checksum checked when cs). */
static int kline_parse(const uint8_t *d, int n, int cs, int *src, const uint8_t **p, int *len)
{
    int h = 3, l;
    if (n < 4) return 0;
    if (ch.proto == ISO9141) {
        if (d[0] != 0x68 || d[1] != 0x6A) return 0;
        l = n - 3 - cs;
    } else {
        if (!((d[0] & 0xC0) == 0xC0 && d[1] == 0x33) && !((d[0] & 0xC0) == 0x80 && d[1] == 0x10)) return 0;
        l = d[0] & 0x3F;
        if (!l) { l = d[3]; h = 4; }
        if (h + l + cs > n) return 0;
    }
    if (l < 1 || (cs && sum(d, h + l) != d[h + l])) return 0;
    *src = d[2]; *p = d + h; *len = l;
    return 1;
}

/* The ECU sees a message on the bus. */
static void ecu_receive(const MSG *m)
{
    const uint8_t *d = m->Data, *p;
    int n = m->DataSize, len, src;
    if (ch.proto == CAN || ch.proto == ISO15765) {
        uint32_t id = get32(d) & 0x1FFFFFFF;
        if (ch.is29 ? (id & ~0xFFu) != 0x18DB3300 && (id & ~0xFFu) != 0x18DA1000 : id != 0x7DF && id != 0x7E0)
            return;
        ch.src = id & 0xFF;
        p = d + 4;
        len = n - 4;
        if (ch.proto == CAN) {   /* single frame: PCI 0x01..0x07 */
            if (len < 2 || p[0] < 1 || p[0] > 7 || p[0] >= len) return;
            len = *p++;
        }
    } else {
        if (!kline_parse(d, n, (ch.flags & NO_CHECKSUM) != 0, &src, &p, &len)) return;
        ch.src = src;
    }
    ecu_request(p, len);
}

static void transmit(const MSG *m)
{
    if (ch.cfg[LOOPBACK]) {
        MSG l = *m;
        l.RxStatus = TX_MSG_TYPE | (ch.is29 ? RX_29BIT : 0);
        deliver(&l, 1);
    }
    ecu_receive(m);
}

/* Vehicle CAN traffic: rpm/throttle/load, speed, temperatures/fuel/voltage, counter in byte 7. */
static void bus_frames(double t)
{
    static const uint16_t ids[3] = { 0x0C9, 0x1A0, 0x3E9 }, ms[3] = { 100, 150, 200 };
    STATE s;
    MSG m;
    state_at(t - t0, &s);
    for (int i = 0; i < 3; i++) {
        uint8_t *d = m.Data;
        if (t < ch.busdue[i]) continue;
        ch.busdue[i] = t + ms[i] / 1000.0;
        memset(&m, 0, offsetof(MSG, Data) + 12);
        m.ProtocolID = CAN;
        m.DataSize = 12;
        put32(d, ids[i]);
        if (i == 0) { put16(d + 4, s.rpm * 4); d[6] = u8(s.thr * 2.55); d[7] = u8(s.load * 2.55); }
        if (i == 1) put16(d + 4, s.speed * 100);
        if (i == 2) { d[4] = u8(s.cool + 40); d[5] = u8(s.oil + 40); d[6] = u8(s.iat + 40);
                      d[7] = u8(s.fuel * 2.55); d[8] = u8(s.volts * 10); }
        d[11] = (unsigned)(t * 1000 / ms[i]) & 0x0F;
        deliver(&m, 0);
    }
}

/* Background: periodic messages of the application and the vehicle's CAN frames. */
static void *devthread(void *arg)
{
    (void)arg;
    pthread_mutex_lock(&mu);
    while (dev.run) {
        double t = now();
        for (int i = 0; ch.id && i < MAXP; i++) {
            PERIODIC *p = &ch.p[i];
            if (!p->id || t < p->due) continue;
            p->due = fmax(p->due + p->ms / 1000.0, t);
            transmit(&p->msg);
        }
        if (ch.id && ch.proto == CAN && (!ch.is29 || ch.flags & CAN_ID_BOTH)) bus_frames(t);
        pthread_mutex_unlock(&mu);
        nanosleep(&(struct timespec){ 0, 5000000 }, NULL);
        pthread_mutex_lock(&mu);
    }
    pthread_mutex_unlock(&mu);
    return NULL;
}

/* ---------------------------------------------------------------- checks */

static int chk_dev(uint32_t id)
{
    if (!dev.open || id != DEVICE_ID) return ret(ERR_INVALID_DEVICE_ID, "device %d is not open", (int)id);
    return 0;
}

static int chk_ch(uint32_t id)
{
    if (!ch.id || id != (uint32_t)ch.id) return ret(ERR_INVALID_CHANNEL_ID, "channel %d is not connected", (int)id);
    return 0;
}

static int baud_ok(int proto, uint32_t baud)
{
    return proto >= CAN ? baud >= 10000 && baud <= 1000000 : baud >= 1200 && baud <= 115200;
}

static int fc_for(const uint8_t *id)
{
    for (int i = 0; i < MAXF; i++)
        if (ch.f[i].id && ch.f[i].type == FLOW && !memcmp(ch.f[i].flow, id, 4)) return 1;
    return 0;
}

static int check_msg(const MSG *m)
{
    uint32_t n = m->DataSize, lo = ch.proto == CAN ? 4 : ch.proto == ISO15765 ? 5 : 1;
    uint32_t hi = ch.proto == CAN ? 12 : ch.proto == ISO15765 ? 4099 : 260;
    if (m->ProtocolID != (uint32_t)ch.proto)
        return ret(ERR_MSG_PROTOCOL_ID, "message protocol %u on a protocol %d channel", m->ProtocolID, ch.proto);
    if (n < lo || n > hi) return ret(ERR_INVALID_MSG, "DataSize %u outside %u..%u", n, lo, hi);
    if (ch.proto == ISO15765 && n > 11 && !fc_for(m->Data))
        return ret(ERR_NO_FLOW_CONTROL, "no flow control filter for id %08X", get32(m->Data));
    return 0;
}

/* ---------------------------------------------------------------- the calls */

static int do_connect(uint32_t did, uint32_t proto, uint32_t flags, uint32_t baud, uint32_t *pch)
{
    static const uint16_t defaults[][2] = { { 7, 40 }, { 10, 110 }, { 12, 10 }, { 14, 300 }, { 15, 20 },
        { 16, 20 }, { 17, 50 }, { 18, 300 }, { 19, 300 }, { 20, 25 }, { 21, 50 }, { 23, 80 }, { 24, 15 } };
    int r = chk_dev(did);
    if (r) return r;
    if (!pch) return ret(ERR_NULL_PARAMETER, "pChannelID is NULL");
    if (proto < ISO9141 || proto > ISO15765)
        return ret(ERR_INVALID_PROTOCOL_ID, "protocol %u not supported (3-6 are)", proto);
    if (ch.id) return ret(ERR_CHANNEL_IN_USE, "channel %d (protocol %d) is connected", ch.id, ch.proto);
    if (!baud_ok(proto, baud)) return ret(ERR_INVALID_BAUDRATE, "%u baud on protocol %u", baud, proto);
    memset(&ch, 0, sizeof ch);
    ch.id = next_chid++;
    ch.proto = proto;
    ch.flags = flags;
    ch.is29 = proto >= CAN && (flags & CAN_29BIT_ID);
    ch.src = 0xF1;
    for (unsigned i = 0; i < sizeof defaults / sizeof *defaults; i++) ch.cfg[defaults[i][0]] = defaults[i][1];
    ch.cfg[DATA_RATE] = baud;
    *pch = ch.id;
    return ret(0, NULL);
}

static int do_disconnect(uint32_t cid)
{
    int r = chk_ch(cid);
    if (r) return r;
    ch.id = 0;
    pthread_cond_broadcast(&rxcv);
    return ret(0, NULL);
}

static int do_version(uint32_t did, char *fw, char *dll, char *api)
{
    int r = chk_dev(did);
    if (r) return r;
    if (!fw || !dll || !api) return ret(ERR_NULL_PARAMETER, "a version buffer is NULL");
    snprintf(fw, 80, "1.17 (j2534sim)");
    snprintf(dll, 80, "1.0 (j2534sim)");
    snprintf(api, 80, "04.04");
    return ret(0, NULL);
}

static int do_read(uint32_t cid, MSG *pm, uint32_t *pn, uint32_t timeout)
{
    int r = chk_ch(cid);
    uint32_t want, got = 0;
    struct timespec dl;
    if (r) return r;
    if (!pm || !pn) return ret(ERR_NULL_PARAMETER, "pMsg or pNumMsgs is NULL");
    want = *pn;
    *pn = 0;
    if (!want) return ret(ERR_INVALID_MSG, "NumMsgs is 0");
    clock_gettime(CLOCK_MONOTONIC, &dl);
    dl.tv_sec += timeout / 1000;
    dl.tv_nsec += timeout % 1000 * 1000000L;
    if (dl.tv_nsec >= 1000000000L) { dl.tv_sec++; dl.tv_nsec -= 1000000000L; }
    for (int late = 0;; late = pthread_cond_timedwait(&rxcv, &mu, &dl) == ETIMEDOUT) {
        /* the wait releases mu, so writers go on meanwhile */
        if ((uint32_t)ch.id != cid) { *pn = got; return ret(ERR_INVALID_CHANNEL_ID, "channel closed while reading"); }
        for (; got < want && ch.qn; ch.qh = (ch.qh + 1) % QN, ch.qn--) pm[got++] = ch.q[ch.qh];
        if (got == want || !timeout || late) break;
    }
    *pn = got;
    if (!got) return timeout ? ret(ERR_TIMEOUT, "no message within %u ms", timeout) : ret(ERR_BUFFER_EMPTY, NULL);
    if (got < want && timeout) return ret(ERR_TIMEOUT, "%u of %u messages within %u ms", got, want, timeout);
    return ret(0, NULL);
}

static int do_write(uint32_t cid, const MSG *pm, uint32_t *pn, uint32_t timeout)
{   /* messages go out at once: the timeout is not needed */
    int r = chk_ch(cid);
    uint32_t n;
    (void)timeout;
    if (r) return r;
    if (!pm || !pn) return ret(ERR_NULL_PARAMETER, "pMsg or pNumMsgs is NULL");
    n = *pn;
    *pn = 0;
    for (uint32_t i = 0; i < n; i++, ++*pn) {
        if ((r = check_msg(&pm[i]))) return r;
        transmit(&pm[i]);
    }
    return ret(0, NULL);
}

static int do_start_periodic(uint32_t cid, const MSG *m, uint32_t *pid, uint32_t ms)
{
    int r = chk_ch(cid), i;
    if (r) return r;
    if (!m || !pid) return ret(ERR_NULL_PARAMETER, "pMsg or pMsgID is NULL");
    if ((r = check_msg(m))) return r;
    if (ms < 5 || ms > 65535) return ret(ERR_INVALID_TIME_INTERVAL, "%u ms (5..65535)", ms);
    for (i = 0; i < MAXP && ch.p[i].id; i++) {}
    if (i == MAXP) return ret(ERR_EXCEEDED_LIMIT, "%d periodic messages running", MAXP);
    ch.p[i].id = *pid = ++ch.nextid;
    ch.p[i].ms = ms;
    ch.p[i].due = now() + ms / 1000.0;
    ch.p[i].msg = *m;
    return ret(0, NULL);
}

static int do_stop_periodic(uint32_t cid, uint32_t id)
{
    int r = chk_ch(cid);
    if (r) return r;
    for (int i = 0; i < MAXP; i++)
        if (ch.p[i].id && (uint32_t)ch.p[i].id == id) { ch.p[i].id = 0; return ret(0, NULL); }
    return ret(ERR_INVALID_MSG_ID, "no periodic message %u", id);
}

static int do_start_filter(uint32_t cid, uint32_t type, const MSG *mask, const MSG *pat, const MSG *flow, uint32_t *pid)
{
    int r = chk_ch(cid), i;
    uint32_t n;
    FILTER *f;
    if (r) return r;
    if (!mask || !pat || !pid || (type == FLOW && !flow)) return ret(ERR_NULL_PARAMETER, "a message or pMsgID is NULL");
    if (type < PASS || type > FLOW) return ret(ERR_FAILED, "filter type %u unknown", type);
    if (type == FLOW && ch.proto != ISO15765) return ret(ERR_INVALID_MSG, "flow control filters are for ISO15765 only");
    if (mask->ProtocolID != (uint32_t)ch.proto || pat->ProtocolID != (uint32_t)ch.proto ||
        (type == FLOW && flow->ProtocolID != (uint32_t)ch.proto))
        return ret(ERR_MSG_PROTOCOL_ID, "filter message protocol %u on a protocol %d channel", mask->ProtocolID, ch.proto);
    n = mask->DataSize;
    if (n < 1 || n > 12 || pat->DataSize != n || (type == FLOW && (n < 4 || n > 5 || flow->DataSize != n)))
        return ret(ERR_INVALID_MSG, "mask/pattern/flow DataSize %u/%u/%u", n, pat->DataSize, flow ? flow->DataSize : 0);
    for (i = 0; i < MAXF; i++)
        if (type == FLOW && ch.f[i].id && ch.f[i].type == FLOW &&
            (!memcmp(ch.f[i].pat, pat->Data, n) || !memcmp(ch.f[i].flow, flow->Data, n)))
            return ret(ERR_NOT_UNIQUE, "id already in flow control filter %d", ch.f[i].id);
    for (i = 0; i < MAXF && ch.f[i].id; i++) {}
    if (i == MAXF) return ret(ERR_EXCEEDED_LIMIT, "%d filters set", MAXF);
    f = &ch.f[i];
    f->type = type;
    f->n = n;
    memcpy(f->mask, mask->Data, n);
    memcpy(f->pat, pat->Data, n);
    if (type == FLOW) memcpy(f->flow, flow->Data, n);   /* pass/block filters ignore a flow message */
    f->id = *pid = ++ch.nextid;
    return ret(0, NULL);
}

static int do_stop_filter(uint32_t cid, uint32_t id)
{
    int r = chk_ch(cid);
    if (r) return r;
    for (int i = 0; i < MAXF; i++)
        if (ch.f[i].id && (uint32_t)ch.f[i].id == id) { ch.f[i].id = 0; return ret(0, NULL); }
    return ret(ERR_INVALID_FILTER_ID, "no filter %u", id);
}

static int do_prog_voltage(uint32_t did, uint32_t pin, uint32_t mv)
{
    int r = chk_dev(did);
    if (r) return r;
    if (pin != 0 && pin != 6 && pin != 9 && (pin < 11 || pin > 15)) return ret(ERR_PIN_INVALID, "pin %u", pin);
    if (mv == 0xFFFFFFFE) dev.progmv = 0;                        /* VOLTAGE_OFF */
    else if (mv == 0xFFFFFFFF && pin != 15) return ret(ERR_PIN_INVALID, "short to ground is for pin 15");
    else if (mv == 0xFFFFFFFF) dev.progmv = 0;                   /* SHORT_TO_GROUND */
    else if (pin == 15 || mv < 5000 || mv > 20000) return ret(ERR_EXCEEDED_LIMIT, "%u mV on pin %u", mv, pin);
    else dev.progmv = mv;
    return ret(0, NULL);
}

static int do_config(int io, SCONFIG_LIST *l)
{
    if (!l || (l->NumOfParams && !l->ConfigPtr)) return ret(ERR_NULL_PARAMETER, "SCONFIG_LIST is NULL");
    for (uint32_t i = 0; i < l->NumOfParams; i++) {
        SCONFIG *c = &l->ConfigPtr[i];
        uint32_t p = c->Parameter;
        if (p < 1 || p >= NPARAM || p == 2 || p == 25) return ret(ERR_NOT_SUPPORTED, "parameter %u unknown", p);
        if (io == GET_CONFIG) c->Value = ch.cfg[p];
        else if ((p == LOOPBACK && c->Value > 1) || (p == DATA_RATE && !baud_ok(ch.proto, c->Value)))
            return ret(ERR_INVALID_IOCTL_VALUE, "parameter %u: value %u", p, c->Value);
        else ch.cfg[p] = c->Value;
    }
    return ret(0, NULL);
}

static int do_ioctl(uint32_t id, uint32_t io, void *in, void *out)
{
    int r, i, j;
    if (io == READ_VBATT || io == READ_PROG_VOLTAGE) {   /* on the device id */
        STATE s;
        if (!dev.open || id != DEVICE_ID)
            return ret(ERR_INVALID_DEVICE_ID, "device %d is not open", (int)id);
        if (!out) return ret(ERR_NULL_PARAMETER, "pOutput is NULL");
        state_at(now() - t0, &s);
        *(uint32_t *)out = io == READ_VBATT ? (uint32_t)(s.volts * 1000) : dev.progmv;
        return ret(0, NULL);
    }
    if ((r = chk_ch(id))) return r;
    switch (io) {
    case GET_CONFIG:
    case SET_CONFIG:
        return do_config(io, in);
    case FIVE_BAUD_INIT: {
        SBYTE_ARRAY *a = in, *b = out;
        if (ch.proto != ISO9141 && ch.proto != ISO14230) return ret(ERR_NOT_SUPPORTED, "FIVE_BAUD_INIT is for K-line");
        if (!a || !b) return ret(ERR_NULL_PARAMETER, "pInput or pOutput is NULL");
        if (a->bytes != 1) return ret(ERR_INVALID_IOCTL_VALUE, "%u target bytes, 1 expected", a->bytes);
        if (a->data[0] != 0x33) return ret(ERR_FAILED, "no ECU answers address 0x%02X", a->data[0]);
        b->bytes = 2;
        b->data[0] = ch.proto == ISO9141 ? 0x08 : 0xEF;
        b->data[1] = ch.proto == ISO9141 ? 0x08 : 0x8F;
        break;
    }
    case FAST_INIT: {
        const MSG *m = in;
        const uint8_t *p;
        int len, src;
        if (ch.proto != ISO14230) return ret(ERR_NOT_SUPPORTED, "FAST_INIT is for ISO14230");
        if (!m || !out) return ret(ERR_NULL_PARAMETER, "pInput or pOutput is NULL");
        if (m->ProtocolID != ISO14230) return ret(ERR_MSG_PROTOCOL_ID, "message protocol %u", m->ProtocolID);
        if (m->DataSize > 260 || !kline_parse(m->Data, m->DataSize, 0, &src, &p, &len) || p[0] != 0x81)
            return ret(ERR_FAILED, "no answer to the StartCommunication request");
        ch.src = src;
        frame(out, (const uint8_t[]){ 0xC1, 0xEF, 0x8F }, 3);
        stamp(out);
        break;
    }
    case CLEAR_TX: break;                                 /* messages are sent at once */
    case CLEAR_RX: ch.qn = 0; break;
    case CLEAR_PERIODIC: for (i = 0; i < MAXP; i++) ch.p[i].id = 0; break;
    case CLEAR_FILTERS: for (i = 0; i < MAXF; i++) ch.f[i].id = 0; break;
    case CLEAR_FUNCT: ch.nfunct = 0; break;
    case ADD_FUNCT:
    case DEL_FUNCT: {
        const SBYTE_ARRAY *a = in;
        if (!a) return ret(ERR_NULL_PARAMETER, "pInput is NULL");
        if (a->bytes > 64) return ret(ERR_INVALID_IOCTL_VALUE, "%u addresses", a->bytes);
        for (uint32_t b = 0; b < a->bytes; b++) {
            for (j = 0; j < ch.nfunct && ch.funct[j] != a->data[b]; j++) {}
            if (io == DEL_FUNCT && j < ch.nfunct) ch.funct[j] = ch.funct[--ch.nfunct];
            if (io == ADD_FUNCT && j == ch.nfunct) {
                if (ch.nfunct == 32) return ret(ERR_EXCEEDED_LIMIT, "32 functional addresses");
                ch.funct[ch.nfunct++] = a->data[b];
            }
        }
        break;
    }
    default:
        return ret(ERR_INVALID_IOCTL_ID, "ioctl %u unknown", io);
    }
    return ret(0, NULL);
}

/* ---------------------------------------------------------------- exports */

#define LOCKED(call) { pthread_mutex_lock(&mu); int r_ = (call); pthread_mutex_unlock(&mu); return r_; }

API int32_t PassThruOpen(const void *name, uint32_t *pDeviceID)
{
    int r = 0;
    (void)name;
    pthread_mutex_lock(&openclose);
    pthread_mutex_lock(&mu);
    if (!pDeviceID) r = ret(ERR_NULL_PARAMETER, "pDeviceID is NULL");
    else if (dev.open) r = ret(ERR_DEVICE_IN_USE, "the device is open");
    else {
        dev.t_open = now();
        ecu = ecu0;
        dev.run = dev.open = 1;
        if (pthread_create(&dev.thr, NULL, devthread, NULL)) r = ret(ERR_FAILED, "no thread"), dev.open = 0;
        else *pDeviceID = DEVICE_ID, r = ret(0, NULL);
    }
    pthread_mutex_unlock(&mu);
    pthread_mutex_unlock(&openclose);
    return r;
}

API int32_t PassThruClose(uint32_t DeviceID)
{
    int r;
    pthread_mutex_lock(&openclose);
    pthread_mutex_lock(&mu);
    if (!(r = chk_dev(DeviceID))) {
        ch.id = dev.open = dev.run = 0;
        pthread_cond_broadcast(&rxcv);
    }
    pthread_mutex_unlock(&mu);
    if (!r) {
        pthread_join(dev.thr, NULL);
        r = ret(0, NULL);
    }
    pthread_mutex_unlock(&openclose);
    return r;
}

API int32_t PassThruConnect(uint32_t DeviceID, uint32_t ProtocolID, uint32_t Flags, uint32_t Baudrate, uint32_t *pChannelID)
    LOCKED(do_connect(DeviceID, ProtocolID, Flags, Baudrate, pChannelID))
API int32_t PassThruDisconnect(uint32_t ChannelID)
    LOCKED(do_disconnect(ChannelID))
API int32_t PassThruReadMsgs(uint32_t ChannelID, MSG *pMsg, uint32_t *pNumMsgs, uint32_t Timeout)
    LOCKED(do_read(ChannelID, pMsg, pNumMsgs, Timeout))
API int32_t PassThruWriteMsgs(uint32_t ChannelID, const MSG *pMsg, uint32_t *pNumMsgs, uint32_t Timeout)
    LOCKED(do_write(ChannelID, pMsg, pNumMsgs, Timeout))
API int32_t PassThruStartPeriodicMsg(uint32_t ChannelID, const MSG *pMsg, uint32_t *pMsgID, uint32_t TimeInterval)
    LOCKED(do_start_periodic(ChannelID, pMsg, pMsgID, TimeInterval))
API int32_t PassThruStopPeriodicMsg(uint32_t ChannelID, uint32_t MsgID)
    LOCKED(do_stop_periodic(ChannelID, MsgID))
API int32_t PassThruStartMsgFilter(uint32_t ChannelID, uint32_t FilterType, const MSG *pMaskMsg,
                                   const MSG *pPatternMsg, const MSG *pFlowControlMsg, uint32_t *pMsgID)
    LOCKED(do_start_filter(ChannelID, FilterType, pMaskMsg, pPatternMsg, pFlowControlMsg, pMsgID))
API int32_t PassThruStopMsgFilter(uint32_t ChannelID, uint32_t MsgID)
    LOCKED(do_stop_filter(ChannelID, MsgID))
API int32_t PassThruSetProgrammingVoltage(uint32_t DeviceID, uint32_t Pin, uint32_t Voltage)
    LOCKED(do_prog_voltage(DeviceID, Pin, Voltage))
API int32_t PassThruReadVersion(uint32_t DeviceID, char *pFirmwareVersion, char *pDllVersion, char *pApiVersion)
    LOCKED(do_version(DeviceID, pFirmwareVersion, pDllVersion, pApiVersion))
API int32_t PassThruIoctl(uint32_t ChannelID, uint32_t IoctlID, void *pInput, void *pOutput)
    LOCKED(do_ioctl(ChannelID, IoctlID, pInput, pOutput))

API int32_t PassThruGetLastError(char *pErrorDescription)
{
    if (!pErrorDescription) return ERR_NULL_PARAMETER;
    strcpy(pErrorDescription, lasterr);   /* at most 80 bytes with the NUL */
    return STATUS_NOERROR;
}
