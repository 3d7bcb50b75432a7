/* Stand-in for the graphics device and the OS display calls of 004 (PRIRETIA.ACE.DEM.Graphics) under Mono:
 * gdi32 (CreateDC, DeleteDC, ExtEscape, Get/SetDeviceGammaRamp), user32 (display enumeration, display
 * settings and mode changes, and the window calls User32API declares), setupapi and cfgmgr32 (display
 * adapter enumeration), the thermal helper DLLs, kernel32 (GetNativeSystemInfo, GetSystemPowerStatus) and
 * the ADL entry points. <dllmap> in PRIRETIA.ACE.DEM.Graphics.dll.config sends all of those DLL names here.
 * A plain fake adapter read from a data file ($FAKEDEVICE_FILE, else fakedevice.txt beside this library;
 * the format is described in that file): escape codes, families, Get/Set pairs and seeded replies all come
 * from the data file. A Set keeps its payload and the matching Get returns it; a Get of what nothing set
 * answers the seeded reply, else the family's "unsupported" code. ChangeDisplaySettingsEx changes the
 * display's current mode. $FAKEDEVICE_LOG names a file that gets one line per escape and mode change.
 * Build: gcc -shared -fPIC -O2 -Wall -o libfakedevice.so fakedevice.c -ldl */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAXA 8
#define MAXD 16
#define MAXM 64
#define MAXF 8
#define MAXP 128
#define MAXS 32

typedef struct { int w, h, bpp, hz, x, y, orient; } Mode;
typedef struct { int bus, dev, fn, disabled; char desc[128], pnp[200], cls[64], drv[16]; } Adapter;
typedef struct { int adapter, primary, pending; char name[32], key[128], id[128]; Mode cur, reg; uint16_t gamma[768]; } Display;
typedef struct { uint32_t lo, hi; int ok, unsup, badin, badout, notfound; } Family;
typedef struct { char src; int off, len; } Sel;	/* src 'i': input payload, 'o': caller's output buffer */
#define MAXV 16
typedef struct { uint32_t get, set, reset; Sel gsel, ssel, val[MAXV], sif, when; int vout[MAXV], nval; unsigned long long sifval, whenval; uint32_t bit; } Pair;
typedef struct Entry { char key[320]; unsigned char *v; int n; struct Entry *next; } Entry;

/* DEVMODE as User32API declares it (dmBitsPerPel is a 16-bit field there): 156 bytes. */
#pragma pack(push, 1)
typedef struct {
	char dmDeviceName[32]; int16_t dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra; int32_t dmFields;
	int32_t dmPositionX, dmPositionY, dmDisplayOrientation, dmDisplayFixedOutput;
	int16_t dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate; char dmFormName[32]; int16_t dmLogPixels;
	int16_t dmBitsPerPel, pad; int32_t dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency, rest[8];
} DEVMODE;
#pragma pack(pop)
typedef struct { int32_t cb; char DeviceName[32], DeviceString[128]; int32_t StateFlags; char DeviceID[128], DeviceKey[128]; } DISPLAY_DEVICE;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { int32_t cbSize; GUID ClassGuid; int32_t DevInst; void *Reserved; } SP_DEVINFO_DATA;
_Static_assert(sizeof(DEVMODE) == 156 && __builtin_offsetof(DEVMODE, dmPelsWidth) == 108, "DEVMODE");
_Static_assert(sizeof(DISPLAY_DEVICE) == 424 && sizeof(SP_DEVINFO_DATA) == 32, "layouts");

#define DM_POSITION 0x20
#define DM_DISPLAYORIENTATION 0x80
#define DM_BITSPERPEL 0x40000
#define DM_PELSWIDTH 0x80000
#define DM_PELSHEIGHT 0x100000
#define DM_DISPLAYFLAGS 0x200000
#define DM_DISPLAYFREQUENCY 0x400000
#define CDS_UPDATEREGISTRY 1
#define CDS_TEST 2
#define CDS_SET_PRIMARY 0x10
#define CDS_NORESET 0x10000000
#define EDS_ROTATEDMODE 4
#define DISP_CHANGE_BADMODE (-2)
#define HDC_BASE 0xDC0000

static int loaded, na, nd, nm, nf, np, ns, temp = 40, toffset, ac = 1, battery = 128;
static Adapter ad[MAXA];
static Display ds[MAXD];
static Mode modes[MAXM];
static Family fam[MAXF];
static Pair pairs[MAXP];
static uint32_t escapes[MAXS], supported[MAXS], bdfindex, regget, regset;
static int supported_at[MAXS], nesc;
static Entry *store;
static int escdisp = -1;	/* the display whose driver the current escape reaches */

static void logf_(const char *fmt, ...) __attribute__((format(printf, 1, 2)));
static void logf_(const char *fmt, ...) {
	const char *p = getenv("FAKEDEVICE_LOG");
	FILE *f = p && *p ? fopen(p, "a") : NULL;
	if (!f) return;
	__builtin_va_list ap; __builtin_va_start(ap, fmt); vfprintf(f, fmt, ap); __builtin_va_end(ap);
	fputc('\n', f); fclose(f);
}

/* ---- key/value store: seeds, stored Set payloads and driver registry values ---- */
static Entry *find(const char *key) { for (Entry *e = store; e; e = e->next) if (!strcmp(e->key, key)) return e; return NULL; }
static void put(const char *key, const void *v, int n) {
	Entry *e = find(key);
	if (!e) { e = calloc(1, sizeof *e); snprintf(e->key, sizeof e->key, "%s", key); e->next = store; store = e; }
	free(e->v); e->v = malloc(n > 0 ? n : 1); memcpy(e->v, v, n); e->n = n;
}
static void drop_prefix(const char *prefix) {
	for (Entry **pe = &store; *pe;) {
		Entry *e = *pe;
		if (!strncmp(e->key, prefix, strlen(prefix))) { *pe = e->next; free(e->v); free(e); } else pe = &e->next;
	}
}

/* ---- data file ---- */
static int tokens(char *s, char **t, int max) {
	int n = 0;
	while (n < max) {
		while (isspace((unsigned char)*s)) s++;
		if (!*s || *s == '#') break;
		t[n++] = s;
		if (!strncmp(s, "hex=", 4)) break;	/* hex= takes the rest of the line */
		for (int q = 0; *s && (q || !isspace((unsigned char)*s)); s++) if (*s == '"') { memmove(s, s + 1, strlen(s)); s--; q = !q; }
		if (*s) *s++ = 0;
	}
	return n;
}
static const char *kv(char **t, int n, const char *k) {
	size_t l = strlen(k);
	for (int i = 1; i < n; i++) if (!strncmp(t[i], k, l) && t[i][l] == '=') return t[i] + l + 1;
	return NULL;
}
static long num(const char *s, long def) { return s ? strtol(s, NULL, 0) : def; }
static void parse_mode(const char *s, Mode *m) { if (s) sscanf(s, "%dx%dx%d@%d", &m->w, &m->h, &m->bpp, &m->hz); }
static Sel parse_sel(const char *s) {
	Sel r = {0, 0, 0};
	if (s && (s[0] == 'i' || s[0] == 'o')) { r.src = s[0]; sscanf(strchr(s, ':') + 1, "+%d:%d", &r.off, &r.len); }
	return r;
}
/* A reply or value: hex=<bytes, spaces ignored> | u32=<n,n,...> | str=<text> (stored with its NUL). */
static int blob(char **t, int n, unsigned char *out, int max) {
	const char *s; int len = 0;
	if ((s = kv(t, n, "hex")))
		for (; *s && len < max; s++) { if (!isxdigit((unsigned char)s[0])) continue; unsigned v; sscanf(s, "%2x", &v); out[len++] = v; s++; }
	else if ((s = kv(t, n, "u32")))
		for (char *e; *s && len + 4 <= max; s = *e ? e + 1 : e) { uint32_t v = strtoul(s, &e, 0); memcpy(out + len, &v, 4); len += 4; }
	else if ((s = kv(t, n, "str"))) { len = strlen(s) + 1; if (len > max) len = max; memcpy(out, s, len); }
	return len;
}
static void lower(char *s) { for (; *s; s++) *s = tolower((unsigned char)*s); }

static void load_file(const char *path) {
	FILE *f = fopen(path, "r");
	if (!f) { logf_("fakedevice: cannot read %s", path); return; }
	static char line[20000]; static unsigned char b[10400]; char *t[40], key[320];
	while (fgets(line, sizeof line, f)) {
		line[strcspn(line, "\r\n")] = 0;
		int n = tokens(line, t, 40);
		if (!n) continue;
		const char *w = t[0];
		if (!strcmp(w, "escape") && n > 1 && nesc < MAXS) escapes[nesc++] = strtoul(t[1], 0, 0);
		else if (!strcmp(w, "family") && n > 3 && nf < MAXF) {
			Family *x = &fam[nf++];
			x->lo = strtoul(t[2], 0, 0); x->hi = strtoul(t[3], 0, 0);
			x->ok = num(kv(t, n, "ok"), 0); x->unsup = num(kv(t, n, "unsupported"), 2);
			x->badin = num(kv(t, n, "badin"), x->unsup); x->badout = num(kv(t, n, "badout"), x->unsup);
			x->notfound = num(kv(t, n, "notfound"), x->unsup);
		} else if (!strcmp(w, "adapter") && na < MAXA) {
			Adapter *a = &ad[na++];
			a->bus = num(kv(t, n, "bus"), 1); a->dev = num(kv(t, n, "dev"), 0); a->fn = num(kv(t, n, "fn"), 0);
			snprintf(a->desc, sizeof a->desc, "%s", kv(t, n, "desc") ? kv(t, n, "desc") : "Display Adapter");
			snprintf(a->pnp, sizeof a->pnp, "%s", kv(t, n, "pnp") ? kv(t, n, "pnp") : "");
			snprintf(a->cls, sizeof a->cls, "%s", kv(t, n, "class") ? kv(t, n, "class") : "{4d36e968-e325-11ce-bfc1-08002be10318}");
			snprintf(a->drv, sizeof a->drv, "%s", kv(t, n, "drv") ? kv(t, n, "drv") : "0000");
			a->disabled = kv(t, n, "status") && !strcmp(kv(t, n, "status"), "disabled");
		} else if (!strcmp(w, "display") && nd < MAXD) {
			Display *d = &ds[nd]; const char *fl = kv(t, n, "flags") ? kv(t, n, "flags") : "";
			d->adapter = num(kv(t, n, "adapter"), 0);
			snprintf(d->name, sizeof d->name, "%s", kv(t, n, "name") ? kv(t, n, "name") : "");
			if (!*d->name) snprintf(d->name, sizeof d->name, "\\\\.\\DISPLAY%d", nd + 1);
			snprintf(d->key, sizeof d->key, "%s", kv(t, n, "key") ? kv(t, n, "key") : "");
			snprintf(d->id, sizeof d->id, "%s", kv(t, n, "id") ? kv(t, n, "id") : "");
			parse_mode(kv(t, n, "mode"), &d->cur);
			if (kv(t, n, "pos")) sscanf(kv(t, n, "pos"), "%d,%d", &d->cur.x, &d->cur.y);
			d->cur.orient = num(kv(t, n, "orient"), 0);
			if (!strstr(fl, "attached")) d->cur.w = d->cur.h = 0;
			d->primary = strstr(fl, "primary") != NULL;
			d->reg = d->cur;
			for (int i = 0; i < 768; i++) d->gamma[i] = (i % 256) * 257;
			nd++;
		} else if (!strcmp(w, "mode"))
			for (int i = 1; i < n && nm < MAXM; i++) parse_mode(t[i], &modes[nm++]);
		else if (!strcmp(w, "pair") && np < MAXP) {
			Pair *p = &pairs[np++];
			memset(p, 0, sizeof *p);	/* nothing of an earlier load's line stays */
			p->get = strtoul(kv(t, n, "get") ? kv(t, n, "get") : "0", 0, 0);
			p->set = strtoul(kv(t, n, "set") ? kv(t, n, "set") : "0", 0, 0);
			p->reset = strtoul(kv(t, n, "reset") ? kv(t, n, "reset") : "0", 0, 0);
			p->gsel = p->ssel = parse_sel(kv(t, n, "sel"));
			if (kv(t, n, "getsel")) p->gsel = parse_sel(kv(t, n, "getsel"));
			if (kv(t, n, "setsel")) p->ssel = parse_sel(kv(t, n, "setsel"));
			const char *v = kv(t, n, "val");	/* in:+8:4>out:+4[,in:+A:L>out:+B...] */
			for (p->nval = 0; v && *v && p->nval < MAXV; v = strchr(v, ',') ? strchr(v, ',') + 1 : "", p->nval++) {
				p->val[p->nval] = parse_sel(v); p->vout[p->nval] = strstr(v, ">out:+") ? atoi(strstr(v, ">out:+") + 6) : 0;
			}
			if (kv(t, n, "setif")) { p->sif = parse_sel(kv(t, n, "setif")); p->sifval = strtoull(strrchr(kv(t, n, "setif"), '=') + 1, 0, 0); }
			if (kv(t, n, "if")) { p->when = parse_sel(kv(t, n, "if")); p->whenval = strtoull(strrchr(kv(t, n, "if"), '=') + 1, 0, 0); }
			p->bit = num(kv(t, n, "bit"), 0);
		} else if (!strcmp(w, "seed") && n > 1) {
			int len = blob(t, n, b, sizeof b), size = num(kv(t, n, "size"), 0);
			if (size > len && size <= (int)sizeof b) { memset(b + len, 0, size - len); len = size; }
			char da[24];	/* display=N: the reply of that display's driver only */
			snprintf(da, sizeof da, "d%s", kv(t, n, "display") ? kv(t, n, "display") : "");
			snprintf(key, sizeof key, "seed %x %s %s %s", (unsigned)strtoul(t[1], 0, 0), kv(t, n, "display") ? da : kv(t, n, "adapter") ? kv(t, n, "adapter") : "*",
				kv(t, n, "index") ? kv(t, n, "index") : "*", kv(t, n, "sel") ? kv(t, n, "sel") : "*");
			put(key, b, len);
		} else if (!strcmp(w, "registry")) {
			int len = blob(t, n, b, sizeof b);
			snprintf(key, sizeof key, "reg %ld %ld %s %s", num(kv(t, n, "adapter"), 0), num(kv(t, n, "device"), 0),
				kv(t, n, "sub") ? kv(t, n, "sub") : "Sub0", kv(t, n, "name") ? kv(t, n, "name") : "");
			lower(key); put(key, b, len);
		} else if (!strcmp(w, "bdfindex") && n > 1) bdfindex = strtoul(t[1], 0, 0);
		else if (!strcmp(w, "registry-get") && n > 1) regget = strtoul(t[1], 0, 0);
		else if (!strcmp(w, "registry-set") && n > 1) regset = strtoul(t[1], 0, 0);
		else if (!strcmp(w, "supported") && n > 1 && ns < MAXS) { supported[ns] = strtoul(t[1], 0, 0); supported_at[ns++] = num(kv(t, n, "at"), 0); }
		else if (!strcmp(w, "thermal")) { temp = num(kv(t, n, "temp"), temp); toffset = num(kv(t, n, "offset"), toffset); }
		else if (!strcmp(w, "power")) { ac = num(kv(t, n, "ac"), ac); battery = num(kv(t, n, "battery"), battery); }
	}
	fclose(f);
}

void FakeDev_Load(const char *path) {
	drop_prefix("");
	na = nd = nm = nf = np = ns = nesc = 0; bdfindex = regget = regset = 0; temp = 40; toffset = 0; ac = 1; battery = 128;
	Dl_info info; char def[4096] = "fakedevice.txt";
	if (!path || !*path) path = getenv("FAKEDEVICE_FILE");
	if ((!path || !*path) && dladdr((void *)FakeDev_Load, &info) && info.dli_fname) {
		snprintf(def, sizeof def, "%s", info.dli_fname);
		char *slash = strrchr(def, '/');
		snprintf(slash ? slash + 1 : def, sizeof def - (slash ? slash + 1 - def : 0), "fakedevice.txt");
	}
	load_file(path && *path ? path : def);
	loaded = 1;
}
static void ensure(void) { if (!loaded) FakeDev_Load(NULL); }

/* ---- escape engine ---- */
static uint32_t u32(const unsigned char *p) { uint32_t v; memcpy(&v, p, 4); return v; }
static const Family *family(uint32_t code) { for (int i = 0; i < nf; i++) if (code >= fam[i].lo && code <= fam[i].hi) return &fam[i]; return NULL; }
/* The payload field s equals v (no payload: any). */
static int field_is(Sel s, unsigned long long v, const unsigned char *pl, int plen) {
	unsigned long long x = 0;
	if (!pl) return 1;
	if (s.off + s.len > plen || s.len > 8) return 0;
	memcpy(&x, pl + s.off, s.len);
	return x == v;
}
static Pair *pair_of(uint32_t code, const unsigned char *pl, int plen, int *isset) {
	for (int i = np - 1; i >= 0; i--) {	/* a later pair line for the same code overrides */
		if (pairs[i].when.src && !field_is(pairs[i].when, pairs[i].whenval, pl, plen)) continue;	/* if=: only those payloads */
		if (pairs[i].get == code && pairs[i].set == code && pairs[i].sif.src) { *isset = pl && field_is(pairs[i].sif, pairs[i].sifval, pl, plen); return &pairs[i]; }
		if (pairs[i].get == code) { *isset = 0; return &pairs[i]; }
		if (pairs[i].set == code) { *isset = 1; return &pairs[i]; }
		if (pairs[i].reset && pairs[i].reset == code) { *isset = 2; return &pairs[i]; }
	}
	return NULL;
}
/* The selector's bytes as a little-endian number ("*" when the pair has none); -1 when out of range. */
static int selector(Sel s, const unsigned char *pl, int plen, const unsigned char *out, int olen, char *buf) {
	if (!s.src) { strcpy(buf, "*"); return 0; }
	const unsigned char *src = s.src == 'i' ? pl : out; int n = s.src == 'i' ? plen : olen;
	if (!src || s.off + s.len > n || s.len > 8) return -1;
	unsigned long long v = 0; memcpy(&v, src + s.off, s.len);
	sprintf(buf, "%llu", v);
	return 0;
}
static int known(uint32_t code) {
	int k; char pre[32];
	if (code == bdfindex || code == regget || code == regset || pair_of(code, NULL, 0, &k)) return 1;
	for (int i = 0; i < ns; i++) if (supported[i] == code) return 1;
	snprintf(pre, sizeof pre, "seed %x ", code);
	for (Entry *e = store; e; e = e->next) if (!strncmp(e->key, pre, strlen(pre))) return 1;
	return 0;
}

static int engine(uint32_t code, int adapter, uint32_t index, unsigned char *pl, int plen, unsigned char *out, int olen) {
	const Family *f = family(code);
	char key[320], sel[32], pre[64];
	int k;
	if (!f) return -1;
	if (adapter >= na) return f->unsup;
	if (code == bdfindex) {
		if (plen < 24) return f->badin;
		if (olen < 24 || !out) return f->badout;
		for (int i = 0; i < na; i++)
			if ((uint32_t)ad[i].bus == u32(pl + 8) && (uint32_t)ad[i].dev == u32(pl + 12) && (uint32_t)ad[i].fn == u32(pl + 16)) {
				uint32_t v = i;
				memmove(out, pl, plen < olen ? plen : olen); memcpy(out + 20, &v, 4);
				return f->ok;
			}
		return f->notfound;
	}
	if (code && (code == regget || code == regset)) {	/* CIREGISTRYDATA: the name and the data travel through pointers */
		if (plen < 48) return f->badin;
		char *name, *sub, *data; uint32_t size; uint16_t dev;
		memcpy(&name, pl + 8, 8); memcpy(&size, pl + 16, 4); memcpy(&data, pl + 24, 8); memcpy(&sub, pl + 32, 8); memcpy(&dev, pl + 44, 2);
		if (!name || (!data && size)) return f->badin;
		snprintf(key, sizeof key, "reg %d %u %s %s", adapter, dev, sub ? sub : "Sub0", name); lower(key);
		if (code == regset) { put(key, data, size); return f->ok; }
		Entry *e = find(key);
		if (!e) return f->notfound;
		uint32_t n = (uint32_t)e->n < size ? (uint32_t)e->n : size;
		memcpy(data, e->v, n);
		if (out && olen >= 20) { memmove(out, pl, plen < olen ? plen : olen); memcpy(out + 16, &n, 4); }
		return f->ok;
	}
	for (int i = 0; i < ns; i++)
		if (supported[i] == code) return plen >= supported_at[i] + 4 && known(u32(pl + supported_at[i])) ? f->ok : f->unsup;
	Pair *p = pair_of(code, pl, plen, &k);
	if (p && k) {	/* Set (1) or reset (2) */
		if (p->bit) snprintf(pre, sizeof pre, "bit %d %d %u ", (int)(p - pairs), adapter, index);	/* a bit line's own store */
		else snprintf(pre, sizeof pre, "set %x %d %u ", p->get, adapter, index);
		if (k == 2) { drop_prefix(pre); return f->ok; }	/* a reset clears every selector: its payload need not hold one */
		if (selector(p->ssel, pl, plen, NULL, 0, sel) < 0) return f->badin;
		snprintf(key, sizeof key, "%s%s", pre, sel);
		if (p->nval && p->val[0].off + p->val[0].len > plen) return f->badin;
		put(key, pl, plen);
		return f->ok;
	}
	/* Get: seeded reply for (adapter or any, index or any, selector or any), then what a Set stored */
	if (selector(p ? p->gsel : (Sel){0}, pl, plen, out, olen, sel) < 0) return f->badin;
	Entry *seed = NULL, *st = NULL;
	const char *as[3] = {"", "", "*"}, *is[2] = {"", "*"}, *ss[2] = {sel, "*"};
	char a[16], ix[16], da[16];
	snprintf(a, sizeof a, "%d", adapter); snprintf(ix, sizeof ix, "%u", index); snprintf(da, sizeof da, "d%d", escdisp);
	as[0] = da; as[1] = a; is[0] = ix;
	for (int m = 0; m < 12 && !seed; m++) {
		snprintf(key, sizeof key, "seed %x %s %s %s", code, as[m >> 2], is[m >> 1 & 1], ss[m & 1]);
		seed = find(key);
	}
	if (p) { snprintf(key, sizeof key, "set %x %d %u %s", p->get, adapter, index, sel); st = find(key); }
	if (!seed && !st) return f->unsup;
	/* a seeded reply longer than the caller's buffer fills it (one escape answers two structure versions) */
	int sn = seed ? (olen > 0 && seed->n > olen ? olen : seed->n) : 0, len = sn;
	if (st && !p->nval && st->n > len) len = st->n;
	for (int i = 0; st && i < p->nval; i++)	/* val=: the stored payload's pieces that it holds, at their out: offsets */
		if (p->val[i].off + p->val[i].len <= st->n && p->vout[i] + p->val[i].len > len) len = p->vout[i] + p->val[i].len;
	if (!out || olen < len) return f->badout;
	unsigned char *r = calloc(1, olen > 0 ? olen : 1);
	memcpy(r, out, olen);	/* bytes the reply does not cover stay as the caller filled them */
	if (seed) memcpy(r, seed->v, sn);
	if (st && !p->nval) memcpy(r, st->v, st->n);
	for (int i = 0; st && i < p->nval; i++)
		if (p->val[i].off + p->val[i].len <= st->n) memcpy(r + p->vout[i], st->v + p->val[i].off, p->val[i].len);
	for (int i = 0; i < np; i++) {	/* bit=: a bit line's last Set turns its bits of the reply's word on or off */
		Pair *q = &pairs[i]; Entry *b;
		if (!q->bit || q->get != code || q->vout[0] + 4 > len) continue;
		snprintf(key, sizeof key, "bit %d %d %u *", i, adapter, index);
		if ((b = find(key)) && q->val[0].off + 4 <= b->n) {
			uint32_t w = u32(r + q->vout[0]);
			w = u32(b->v + q->val[0].off) ? w | q->bit : w & ~q->bit;
			memcpy(r + q->vout[0], &w, 4);
		}
	}
	memmove(out, r, len);
	free(r);
	return f->ok;
}

static int dc_display(void *hdc) { long v = (long)(intptr_t)hdc - HDC_BASE; return v >= 0 && v < nd ? (int)v : -1; }

int ExtEscape(void *hdc, int nEscape, int cbIn, const void *in, int cbOut, void *out) {
	ensure();
	int d = dc_display(hdc), okesc = 0, r = -1;
	for (int i = 0; i < nesc; i++) okesc |= escapes[i] == (uint32_t)nEscape;
	uint32_t code = in && cbIn >= 16 ? u32((const unsigned char *)in + 4) : 0, index = in && cbIn >= 16 ? u32((const unsigned char *)in + 8) : 0;
	if (d >= 0 && okesc && in && cbIn >= 16) {
		unsigned char *copy = malloc(cbIn);	/* the output may overlap the input */
		memcpy(copy, in, cbIn);
		int adapter = ds[d].adapter;
		if (index & 0x80000000u) { adapter = (index >> 20) & 0x7FF; index &= 0x3FF; }
		escdisp = d;
		r = engine(code, adapter, index, copy + 16, cbIn - 16, out, cbOut);
		free(copy);
	}
	logf_("ExtEscape display=%d nEscape=0x%X code=0x%X index=0x%X cbIn=%d cbOut=%d -> 0x%X", d, nEscape, code, index, cbIn, cbOut, r);
	return r;
}

/* ---- gdi32 ---- */
static int display_by_name(const char *name) {
	if (!name) { for (int i = 0; i < nd; i++) if (ds[i].primary) return i; return nd ? 0 : -1; }
	for (int i = 0; i < nd; i++) if (!strcasecmp(ds[i].name, name)) return i;
	return -1;
}
void *CreateDC(const char *driver, const char *device, const char *port, const void *devmode) {
	ensure();
	int d = display_by_name(device);
	return d < 0 ? NULL : (void *)(intptr_t)(HDC_BASE + d);
}
int DeleteDC(void *hdc) { return dc_display(hdc) >= 0; }
int GetDeviceGammaRamp(void *hdc, void *ramp) {
	int d = dc_display(hdc);
	if (d < 0 || !ramp) return 0;
	memcpy(ramp, ds[d].gamma, sizeof ds[d].gamma);
	return 1;
}
int SetDeviceGammaRamp(void *hdc, const void *ramp) {
	int d = dc_display(hdc);
	if (d < 0 || !ramp) return 0;
	memcpy(ds[d].gamma, ramp, sizeof ds[d].gamma);
	return 1;
}

/* ---- user32: displays and modes ---- */
int EnumDisplayDevices(const char *device, unsigned n, DISPLAY_DEVICE *dd, unsigned flags) {
	ensure();
	if (!dd) return 0;
	int cb = dd->cb, d = device ? display_by_name(device) : (int)n;
	if (d < 0 || d >= nd || (device && (n > 0 || !ds[d].cur.w))) return 0;
	Adapter *a = &ad[ds[d].adapter < na ? ds[d].adapter : 0];
	memset(dd, 0, sizeof *dd); dd->cb = cb;
	if (device) {	/* the one monitor of an attached display */
		snprintf(dd->DeviceName, sizeof dd->DeviceName, "%s\\Monitor0", ds[d].name);
		snprintf(dd->DeviceString, sizeof dd->DeviceString, "Generic Monitor");
		dd->StateFlags = 3;
		return 1;
	}
	snprintf(dd->DeviceName, sizeof dd->DeviceName, "%s", ds[d].name);
	snprintf(dd->DeviceString, sizeof dd->DeviceString, "%s", a->desc);
	snprintf(dd->DeviceID, sizeof dd->DeviceID, "%s", *ds[d].id ? ds[d].id : a->pnp);
	char *inst = strchr(dd->DeviceID, '\\');	/* by default the hardware id: the PNP id without its instance part */
	if (!*ds[d].id && inst && (inst = strchr(inst + 1, '\\'))) *inst = 0;
	snprintf(dd->DeviceKey, sizeof dd->DeviceKey, "%s", ds[d].key);
	dd->StateFlags = (ds[d].cur.w ? 1 : 0) | (ds[d].primary ? 4 : 0);
	return 1;
}
static void fill(DEVMODE *dm, const char *name, Mode m) {
	memset(dm, 0, sizeof *dm);
	snprintf(dm->dmDeviceName, sizeof dm->dmDeviceName, "%s", name);
	dm->dmSize = sizeof *dm; dm->dmSpecVersion = 0x401;
	dm->dmFields = DM_POSITION | DM_DISPLAYORIENTATION | DM_BITSPERPEL | DM_PELSWIDTH | DM_PELSHEIGHT | DM_DISPLAYFLAGS | DM_DISPLAYFREQUENCY;
	dm->dmPositionX = m.x; dm->dmPositionY = m.y; dm->dmDisplayOrientation = m.orient;
	dm->dmBitsPerPel = m.bpp; dm->dmPelsWidth = m.w; dm->dmPelsHeight = m.h; dm->dmDisplayFrequency = m.hz;
}
int EnumDisplaySettingsEx(const char *device, int n, DEVMODE *dm, int flags) {
	ensure();
	int d = display_by_name(device);
	if (d < 0 || !dm) return 0;
	Mode m = ds[d].cur;
	if (n == -1 || n == -2) {
		if (n == -2) m = ds[d].reg;
		if (!m.w) return 0;
		fill(dm, ds[d].name, m);
		return 1;
	}
	int orients = flags & EDS_ROTATEDMODE ? 4 : 1;
	if (n < 0 || n >= nm * orients) return 0;
	Mode l = modes[n % nm];
	l.orient = orients > 1 ? n / nm : m.orient;
	if (l.orient & 1) { int t = l.w; l.w = l.h; l.h = t; }
	l.x = m.x; l.y = m.y;
	fill(dm, ds[d].name, l);
	return 1;
}
int EnumDisplaySettings(const char *device, int n, DEVMODE *dm) { return EnumDisplaySettingsEx(device, n, dm, 0); }

static int apply_pending(void) {
	for (int i = 0; i < nd; i++) if (ds[i].pending) { ds[i].cur = ds[i].reg; ds[i].pending = 0; }
	return 0;
}
int ChangeDisplaySettingsEx(const char *device, const DEVMODE *dm, void *hwnd, int flags, void *lparam) {
	ensure();
	if (!dm) { logf_("ChangeDisplaySettingsEx apply staged"); return apply_pending(); }
	int d = display_by_name(device);
	if (d < 0) return DISP_CHANGE_BADMODE;
	Mode m = ds[d].cur;
	if (!m.w) m = ds[d].reg;
	if (dm->dmFields & DM_PELSWIDTH) m.w = dm->dmPelsWidth;
	if (dm->dmFields & DM_PELSHEIGHT) m.h = dm->dmPelsHeight;
	if (dm->dmFields & DM_BITSPERPEL) m.bpp = dm->dmBitsPerPel;
	if (dm->dmFields & DM_DISPLAYFREQUENCY && dm->dmDisplayFrequency > 1) m.hz = dm->dmDisplayFrequency;
	if (dm->dmFields & DM_POSITION) { m.x = dm->dmPositionX; m.y = dm->dmPositionY; }
	if (dm->dmFields & DM_DISPLAYORIENTATION) m.orient = dm->dmDisplayOrientation & 3;
	int valid = m.w == 0 && m.h == 0;	/* 0x0 detaches the display */
	for (int i = 0; i < nm && !valid; i++) {
		int w = m.orient & 1 ? modes[i].h : modes[i].w, h = m.orient & 1 ? modes[i].w : modes[i].h;
		valid = w == m.w && h == m.h && modes[i].bpp == m.bpp && modes[i].hz == m.hz;
	}
	logf_("ChangeDisplaySettingsEx %s %dx%dx%d@%d pos=%d,%d orient=%d flags=0x%X -> %d", ds[d].name, m.w, m.h, m.bpp, m.hz, m.x, m.y, m.orient, flags, valid ? 0 : DISP_CHANGE_BADMODE);
	if (!valid) return DISP_CHANGE_BADMODE;
	if (flags & CDS_TEST) return 0;
	if (flags & CDS_SET_PRIMARY) for (int i = 0; i < nd; i++) ds[i].primary = i == d;
	if (flags & CDS_UPDATEREGISTRY) ds[d].reg = m;
	if (flags & CDS_NORESET) { ds[d].reg = m; ds[d].pending = 1; return 0; }
	ds[d].cur = m; ds[d].pending = 0;
	return 0;
}
int ChangeDisplaySettings(const DEVMODE *dm, int flags) { return ChangeDisplaySettingsEx(NULL, dm, NULL, flags, NULL); }

int GetSystemMetrics(int i) {
	ensure();
	int d = display_by_name(NULL);
	if (d < 0) return 0;
	return i == 0 ? ds[d].cur.w : i == 1 ? ds[d].cur.h : i == 80 ? nd : 0;	/* SM_CXSCREEN, SM_CYSCREEN, SM_CMONITORS */
}
void *GetDC(void *hwnd) { ensure(); int d = display_by_name(NULL); return d < 0 ? NULL : (void *)(intptr_t)(HDC_BASE + d); }
int ReleaseDC(void *hwnd, void *hdc) { return dc_display(hdc) >= 0; }

/* There are no windows here: lookups find none, window calls do nothing and say so. */
void *GetDesktopWindow(void) { return NULL; }
void *GetActiveWindow(void) { return NULL; }
void *SetActiveWindow(void *h) { return NULL; }
void *GetForegroundWindow(void) { return NULL; }
void *GetWindowThreadProcessId(void *h, void *pid) { return NULL; }
void *AttachThreadInput(void *a, void *b, int f) { return NULL; }
void *SetFocus(void *h) { return NULL; }
void *GetFocus(void) { return NULL; }
int SetWindowLong(void *h, int i, int v) { return 0; }
int GetWindowLong(void *h, int i) { return 0; }
int SetClassLong(void *h, int i, int v) { return 0; }
int GetClassLong(void *h, int i) { return 0; }
int UpdateWindow(void *h) { return 0; }
int FindWindow(const char *c, const char *w) { return 0; }
void *FindWindowEx(void *p, int after, const char *c, const char *w) { return NULL; }
int ShowWindow(void *h, int cmd) { return 0; }
int SetForegroundWindow(void *h) { return 0; }
void *PostMessage(void *h, int msg, int w, int l) { return NULL; }
void *SendMessage(void *h, int msg, int w, int l) { return NULL; }
void *GetParent(void *h) { return NULL; }
void *SetParent(void *c, void *p) { return NULL; }
int RedrawWindow(void *h, void *r, void *g, unsigned f) { return 0; }
int SystemParametersInfo(unsigned a, unsigned p, unsigned *v, unsigned f) { return 0; }

/* ---- setupapi / cfgmgr32: one device per adapter line, DevInst = index + 1 ---- */
static void parse_guid(const char *s, GUID *g) {
	unsigned v[11] = {0};
	sscanf(s, "{%8x-%4x-%4x-%2x%2x-%2x%2x%2x%2x%2x%2x}", &v[0], &v[1], &v[2], &v[3], &v[4], &v[5], &v[6], &v[7], &v[8], &v[9], &v[10]);
	g->d1 = v[0]; g->d2 = v[1]; g->d3 = v[2];
	for (int i = 0; i < 8; i++) g->d4[i] = v[3 + i];
}
int SetupDiClassGuidsFromName(const char *name, GUID *list, int size, int *required) {
	ensure();
	if (!name || strcasecmp(name, "Display") || !na) { if (required) *required = 0; return 0; }
	if (required) *required = 1;
	if (size < 1 || !list) return 0;
	parse_guid(ad[0].cls, list);
	return 1;
}
void *SetupDiGetClassDevsEx(const GUID *g, void *e, void *hwnd, int flags, void *set, void *machine, void *r) { return (void *)(intptr_t)0x5E7; }
int SetupDiDestroyDeviceInfoList(void *set) { return 1; }
int SetupDiEnumDeviceInfo(void *set, int i, SP_DEVINFO_DATA *data) {
	ensure();
	if (i < 0 || i >= na || !data) return 0;
	parse_guid(ad[i].cls, &data->ClassGuid);
	data->DevInst = i + 1;
	return 1;
}
int SetupDiGetDeviceRegistryProperty(void *set, SP_DEVINFO_DATA *data, int prop, int *type, char *buf, int size, int *required) {
	char v[300];
	int i = data ? data->DevInst - 1 : -1;
	if (i < 0 || i >= na) return 0;
	if (prop == 0) snprintf(v, sizeof v, "%s", ad[i].desc);
	else if (prop == 9) snprintf(v, sizeof v, "%s\\%s", ad[i].cls, ad[i].drv);
	else if (prop == 0xD) snprintf(v, sizeof v, "PCI bus %d, device %d, function %d", ad[i].bus, ad[i].dev, ad[i].fn);
	else return 0;
	int n = strlen(v) + 1;
	if (type) *type = 1;
	if (required) *required = n;
	if (!buf || size < n) return 0;
	memcpy(buf, v, n);
	return 1;
}
int CM_Get_Device_ID_Ex(int devinst, char *buf, int len, int flags, void *machine) {
	int i = devinst - 1;
	if (i < 0 || i >= na) return 0x0D;	/* CR_NO_SUCH_DEVNODE */
	if (!buf || len < (int)strlen(ad[i].pnp)) return 0x1A;	/* CR_BUFFER_SMALL */
	memcpy(buf, ad[i].pnp, strlen(ad[i].pnp)); if (len > (int)strlen(ad[i].pnp)) buf[strlen(ad[i].pnp)] = 0;
	return 0;
}
int CM_Get_DevNode_Status_Ex(unsigned *status, unsigned *problem, int devinst, int flags, void *machine) {
	int i = devinst - 1;
	if (i < 0 || i >= na) return 0x0D;
	*status = ad[i].disabled ? 0x400 | 0x2 : 0x8 | 0x2;	/* DN_HAS_PROBLEM or DN_STARTED, with DN_DRIVER_LOADED */
	*problem = ad[i].disabled ? 22 : 0;
	return 0;
}

/* ---- thermal helper: status 1 is success ---- */
unsigned PriretiaEDUGetThermalRemoteTemperature(unsigned driver, unsigned reserved, unsigned *t) { ensure(); if (!t) return 0; *t = temp; return 1; }
unsigned PriretiaEDUGetAdapterTemperatureOffset(unsigned driver, unsigned reserved, unsigned *o) { ensure(); if (!o) return 0; *o = toffset; return 1; }

/* ---- kernel32 ---- */
void GetNativeSystemInfo(void *si) {
	unsigned char *p = si;	/* SYSTEM_INFO: x86-64, 4 KiB pages, one processor */
	uint16_t arch = 9; uint32_t page = 4096, cpus = 1, gran = 65536;
	memset(p, 0, 48); memcpy(p, &arch, 2); memcpy(p + 4, &page, 4); memcpy(p + 32, &cpus, 4); memcpy(p + 40, &gran, 4);
}
int GetSystemPowerStatus(unsigned char *s) {
	ensure();
	int32_t unknown = -1;	/* ACLineStatus, BatteryFlag, BatteryLifePercent, reserved, two lifetimes */
	memset(s, 0, 12); s[0] = ac; s[1] = battery; s[2] = battery == 128 ? 255 : 100;
	memcpy(s + 4, &unknown, 4); memcpy(s + 8, &unknown, 4);
	return 1;
}

/* ---- ADL: the channel packet carries the same escape buffers; the driver's status comes back in CWDDECode ---- */
typedef struct { int AdapterIndex, CWDDECode, DeviceHandle, InputSize; void *InputData; int OutputSize; void *OutputData; } ADLChannelPacket;
static int adl(int adapterIndex, int *code, int insize, void *in, int outsize, void *out) {
	ensure();
	int r = -1;
	if (adapterIndex >= 0 && adapterIndex < nd && in && insize >= 16) {
		unsigned char *copy = malloc(insize);
		memcpy(copy, in, insize);
		escdisp = adapterIndex;
		r = engine(u32(copy + 4), ds[adapterIndex].adapter, u32(copy + 8) & 0x3FF, copy + 16, insize - 16, out, outsize);
		logf_("ADL_Send adapter=%d code=0x%X -> 0x%X", adapterIndex, u32(copy + 4), r);
		free(copy);
	}
	*code = r;
	return 0;
}
typedef struct { int AdapterIndex, iBus, iDevice, iFunction, CWDDECode, DeviceHandle, InputSize; void *InputData; int OutputSize; void *OutputData; } ADLChannelPacketX2;
int ADL_SendX2(ADLChannelPacketX2 *p) {
	ensure();
	if (!p) return -1;
	for (int d = 0; d < nd; d++)	/* the first display of the adapter at that bus/device/function */
		if (ds[d].adapter < na && ad[ds[d].adapter].bus == p->iBus && ad[ds[d].adapter].dev == p->iDevice && ad[ds[d].adapter].fn == p->iFunction)
			return adl(d, &p->CWDDECode, p->InputSize, p->InputData, p->OutputSize, p->OutputData);
	p->CWDDECode = -1;
	return 0;
}
int ADL_Send(ADLChannelPacket *p) { return p ? adl(p->AdapterIndex, &p->CWDDECode, p->InputSize, p->InputData, p->OutputSize, p->OutputData) : -1; }
int ADL_Adapter_ModeSwitch(int adapterIndex) { ensure(); logf_("ADL_Adapter_ModeSwitch adapter=%d", adapterIndex); return adapterIndex >= 0 && adapterIndex < nd ? 0 : -1; }
