/* Stand-in for the native secure-value library "nmsssv" bound by src/NMSSSV/CNmssSvWrapper.cs:
 * libnmsssv.so, the 15 functions of the wrapper with the same signatures (Cdecl).
 *
 * Each value lives in the library, typed, behind a handle: ctsvar(type) makes one (type is
 * NM_SECUREVAR_TYPE, 1..11) and returns its handle (0 for an unknown type), the *nvl functions
 * read and write it as a 64-bit integer, the *fvl as a float and the *dvl as a double, converting
 * to the value's own type on every write (an S_INT wraps at 32 bits, an S_FLOAT keeps float
 * precision ...). Handles are never reused; an unknown or released handle reads 0 and refuses
 * writes (false). rlsvar frees one value, rlsvarall every value.
 *
 * Build: cc -shared -fPIC -O2 -o libnmsssv.so nmsssv.c
 */
#include <stdint.h>
#include <stdlib.h>
#include <pthread.h>

/* NM_SECUREVAR_TYPE */
enum
{
	S_BYTE = 1, S_SHORT = 2, S_INT = 3, S_LONG = 4, S_INT64 = 5, S_FLOAT = 6, S_DOUBLE = 7,
	S_USHORT = 8, S_UINT = 9, S_ULONG = 10, S_UINT64 = 11
};

typedef struct SecureVar
{
	int64_t handle;
	int type;
	union
	{
		int64_t i;	/* every integer type, kept wrapped to its width */
		float f;
		double d;
	} v;
	struct SecureVar *next;
} SecureVar;

#define BUCKETS 1024

static SecureVar *s_buckets[BUCKETS];
static int64_t s_lastHandle = 0;
static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;

static SecureVar **slot_of(int64_t handle)
{
	SecureVar **pp = &s_buckets[(uint64_t)handle % BUCKETS];
	while (*pp != NULL && (*pp)->handle != handle)
		pp = &(*pp)->next;
	return pp;
}

static SecureVar *find(int64_t handle)
{
	if (handle <= 0)
		return NULL;
	return *slot_of(handle);
}

/* An integer wrapped to the width and signedness of the type. */
static int64_t wrap_int(int type, uint64_t u)
{
	switch (type)
	{
	case S_BYTE:   return (int64_t)(uint8_t)u;
	case S_SHORT:  return (int64_t)(int16_t)(uint16_t)u;
	case S_INT:    return (int64_t)(int32_t)(uint32_t)u;
	case S_USHORT: return (int64_t)(uint16_t)u;
	case S_UINT:   return (int64_t)(uint32_t)u;
	default:       return (int64_t)u;	/* S_LONG, S_INT64, S_ULONG, S_UINT64: 64 bits */
	}
}

static int is_unsigned64(int type)
{
	return type == S_ULONG || type == S_UINT64;
}

/* A real number made an integer of the type: toward zero, NaN as 0, out of range clamped. */
static int64_t int_from_real(int type, double x)
{
	if (x != x)	/* NaN */
		return 0;
	if (is_unsigned64(type))
	{
		if (x <= 0.0)
			return 0;
		if (x >= 18446744073709551616.0)
			return (int64_t)UINT64_MAX;
		return (int64_t)(uint64_t)x;
	}
	if (x <= -9223372036854775808.0)
		return wrap_int(type, (uint64_t)INT64_MIN);
	if (x >= 9223372036854775808.0)
		return wrap_int(type, (uint64_t)INT64_MAX);
	return wrap_int(type, (uint64_t)(int64_t)x);
}

static double real_of(const SecureVar *p)
{
	switch (p->type)
	{
	case S_FLOAT:  return (double)p->v.f;
	case S_DOUBLE: return p->v.d;
	default:       return is_unsigned64(p->type) ? (double)(uint64_t)p->v.i : (double)p->v.i;
	}
}

static int64_t int_of(const SecureVar *p)
{
	switch (p->type)
	{
	case S_FLOAT:  return int_from_real(S_INT64, (double)p->v.f);
	case S_DOUBLE: return int_from_real(S_INT64, p->v.d);
	default:       return p->v.i;
	}
}

static void store_int(SecureVar *p, int64_t value)
{
	switch (p->type)
	{
	case S_FLOAT:  p->v.f = (float)value; break;
	case S_DOUBLE: p->v.d = (double)value; break;
	default:       p->v.i = wrap_int(p->type, (uint64_t)value); break;
	}
}

static void store_real(SecureVar *p, double value)
{
	switch (p->type)
	{
	case S_FLOAT:  p->v.f = (float)value; break;
	case S_DOUBLE: p->v.d = value; break;
	default:       p->v.i = int_from_real(p->type, value); break;
	}
}

/* ---------------------------------------------------------------- exports */

int64_t ctsvar(int type)
{
	SecureVar *p;
	SecureVar **pp;

	if (type < S_BYTE || type > S_UINT64)
		return 0;
	p = (SecureVar *)calloc(1, sizeof(SecureVar));
	if (p == NULL)
		return 0;
	p->type = type;

	pthread_mutex_lock(&s_lock);
	p->handle = ++s_lastHandle;
	pp = &s_buckets[(uint64_t)p->handle % BUCKETS];
	p->next = *pp;
	*pp = p;
	pthread_mutex_unlock(&s_lock);
	return p->handle;
}

/* op: 0 set, 1 add, 2 subtract */
static int int_op(int64_t handle, int64_t value, int op)
{
	SecureVar *p;
	int ok = 0;

	pthread_mutex_lock(&s_lock);
	p = find(handle);
	if (p != NULL)
	{
		if (p->type == S_FLOAT || p->type == S_DOUBLE)
		{
			double x = real_of(p);
			store_real(p, op == 0 ? (double)value : op == 1 ? x + (double)value : x - (double)value);
		}
		else
		{
			uint64_t cur = (uint64_t)p->v.i;
			store_int(p, op == 0 ? value : (int64_t)(op == 1 ? cur + (uint64_t)value : cur - (uint64_t)value));
		}
		ok = 1;
	}
	pthread_mutex_unlock(&s_lock);
	return ok;
}

static int real_op(int64_t handle, double value, int op, int asFloat)
{
	SecureVar *p;
	int ok = 0;

	pthread_mutex_lock(&s_lock);
	p = find(handle);
	if (p != NULL)
	{
		double x = real_of(p);
		double r = op == 0 ? value : op == 1 ? x + value : x - value;
		if (asFloat)
			r = (double)(float)r;
		store_real(p, r);
		ok = 1;
	}
	pthread_mutex_unlock(&s_lock);
	return ok;
}

static double real_get(int64_t handle)
{
	SecureVar *p;
	double r = 0.0;

	pthread_mutex_lock(&s_lock);
	p = find(handle);
	if (p != NULL)
		r = real_of(p);
	pthread_mutex_unlock(&s_lock);
	return r;
}

int setnvl(int64_t hHandle, int64_t value) { return int_op(hHandle, value, 0); }
int nvlad(int64_t hHandle, int64_t value)  { return int_op(hHandle, value, 1); }
int nvlsu(int64_t hHandle, int64_t value)  { return int_op(hHandle, value, 2); }

int64_t getnvl(int64_t hHandle)
{
	SecureVar *p;
	int64_t r = 0;

	pthread_mutex_lock(&s_lock);
	p = find(hHandle);
	if (p != NULL)
		r = int_of(p);
	pthread_mutex_unlock(&s_lock);
	return r;
}

int setfvl(int64_t hHandle, float value) { return real_op(hHandle, (double)value, 0, 1); }
int fvlad(int64_t hHandle, float value)  { return real_op(hHandle, (double)value, 1, 1); }
int fvlsu(int64_t hHandle, float value)  { return real_op(hHandle, (double)value, 2, 1); }
float getfvl(int64_t hHandle)            { return (float)real_get(hHandle); }

int setdvl(int64_t hHandle, double value) { return real_op(hHandle, value, 0, 0); }
int dvlad(int64_t hHandle, double value)  { return real_op(hHandle, value, 1, 0); }
int dvlsu(int64_t hHandle, double value)  { return real_op(hHandle, value, 2, 0); }
double getdvl(int64_t hHandle)            { return real_get(hHandle); }

void rlsvar(int64_t hHandle)
{
	SecureVar **pp;
	SecureVar *p;

	if (hHandle <= 0)
		return;
	pthread_mutex_lock(&s_lock);
	pp = slot_of(hHandle);
	p = *pp;
	if (p != NULL)
		*pp = p->next;
	pthread_mutex_unlock(&s_lock);
	free(p);
}

void rlsvarall(void)
{
	int i;

	pthread_mutex_lock(&s_lock);
	for (i = 0; i < BUCKETS; i++)
	{
		SecureVar *p = s_buckets[i];
		while (p != NULL)
		{
			SecureVar *next = p->next;
			free(p);
			p = next;
		}
		s_buckets[i] = NULL;
	}
	pthread_mutex_unlock(&s_lock);
}
