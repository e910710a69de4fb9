/*
 * Stand-in for the Belgian eID card's PKCS#11 module (beidpkcs11), a device that is not here.
 * It serves one card in slot 0, read from the files of the test card that stubs/setup.sh makes
 * in $HOME/.testcard: the certificate objects "Authentication" (authentication.der, CKA_ID 2)
 * and "Signature" (signature.der, CKA_ID 3), and their private keys (*.key.pem), which sign
 * with CKM_RSA_PKCS (DigestInfo given) or CKM_SHA1_RSA_PKCS. A missing file is a missing object;
 * no file at all is an empty slot list.
 *
 * C_GetAttributeValue pads a value with zeros to the caller's buffer and reports the buffer's
 * length, as Eid/Cryptoki/CryptokiHelper.cs expects of the card's module.
 *
 * ABI as Eid/Cryptoki/NativeMethods.cs declares it: every CK_ULONG is 4 bytes (int32), session
 * and object handles are pointer sized, and CK_ATTRIBUTE / CK_MECHANISM are packed (Pack=1).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <openssl/evp.h>
#include <openssl/pem.h>
#include <openssl/rsa.h>
#include <openssl/x509.h>

typedef int32_t CK_RV;
typedef int32_t CK_ULONG;

#define CKR_OK 0x000
#define CKR_SLOT_ID_INVALID 0x003
#define CKR_GENERAL_ERROR 0x005
#define CKR_ARGUMENTS_BAD 0x007
#define CKR_ATTRIBUTE_SENSITIVE 0x011
#define CKR_ATTRIBUTE_TYPE_INVALID 0x012
#define CKR_KEY_HANDLE_INVALID 0x060
#define CKR_MECHANISM_INVALID 0x070
#define CKR_OBJECT_HANDLE_INVALID 0x082
#define CKR_OPERATION_ACTIVE 0x090
#define CKR_OPERATION_NOT_INITIALIZED 0x091
#define CKR_SESSION_COUNT 0x0B1
#define CKR_SESSION_HANDLE_INVALID 0x0B3
#define CKR_TOKEN_NOT_PRESENT 0x0E0
#define CKR_USER_NOT_LOGGED_IN 0x101
#define CKR_BUFFER_TOO_SMALL 0x150
#define CKR_CRYPTOKI_NOT_INITIALIZED 0x190
#define CKR_CRYPTOKI_ALREADY_INITIALIZED 0x191

#define CKA_CLASS 0x000
#define CKA_LABEL 0x003
#define CKA_VALUE 0x011
#define CKA_SUBJECT 0x101
#define CKA_ID 0x102

#define CKO_CERTIFICATE 1
#define CKO_PRIVATE_KEY 3

#define CKM_RSA_PKCS 0x001
#define CKM_SHA1_RSA_PKCS 0x006

#pragma pack(push, 1)
typedef struct { CK_ULONG type; void *value; CK_ULONG valueLen; } CK_ATTRIBUTE;
typedef struct { CK_ULONG mechanism; void *parameter; CK_ULONG parameterLen; } CK_MECHANISM;
#pragma pack(pop)

typedef struct { uint8_t major, minor; } CK_VERSION;
typedef struct {
	CK_VERSION cryptokiVersion;
	char manufacturerID[32];
	int32_t flags;
	char libraryDescription[32];
	CK_VERSION libraryVersion;
} CK_INFO;

#define MAX_OBJECTS 4
#define MAX_SESSIONS 16

typedef struct {
	int32_t class;
	const char *label;
	uint8_t id;
	unsigned char *value; int valueLen;     /* certificate DER */
	unsigned char *subject; int subjectLen; /* certificate subject DER */
	EVP_PKEY *key;                          /* private key */
} Object;

typedef struct {
	int open;
	int found[MAX_OBJECTS]; int foundCount; int findActive;
	int signKey; int32_t signMechanism;     /* signKey < 0: no signing operation */
} Session;

static int initialized;
static Object objects[MAX_OBJECTS];
static int objectCount;
static Session sessions[MAX_SESSIONS];

static char *card_file(const char *name)
{
	static char path[4096];
	const char *home = getenv("HOME");
	snprintf(path, sizeof path, "%s/.testcard/%s", home ? home : ".", name);
	return path;
}

static void load_card_object(const char *label, const char *base, uint8_t id)
{
	char name[64];
	FILE *f;
	X509 *cert;
	snprintf(name, sizeof name, "%s.der", base);
	f = fopen(card_file(name), "rb");
	if (!f)
		return;
	cert = d2i_X509_fp(f, NULL);
	fclose(f);
	if (!cert)
		return;

	Object *c = &objects[objectCount++];
	memset(c, 0, sizeof *c);
	c->class = CKO_CERTIFICATE;
	c->label = label;
	c->id = id;
	c->valueLen = i2d_X509(cert, &c->value);
	c->subjectLen = i2d_X509_NAME(X509_get_subject_name(cert), &c->subject);
	X509_free(cert);

	snprintf(name, sizeof name, "%s.key.pem", base);
	f = fopen(card_file(name), "r");
	if (!f)
		return;
	EVP_PKEY *key = PEM_read_PrivateKey(f, NULL, NULL, NULL);
	fclose(f);
	if (!key)
		return;
	Object *k = &objects[objectCount++];
	memset(k, 0, sizeof *k);
	k->class = CKO_PRIVATE_KEY;
	k->label = label;
	k->id = id;
	k->key = key;
}

static void unload_card(void)
{
	for (int i = 0; i < objectCount; i++) {
		OPENSSL_free(objects[i].value);
		OPENSSL_free(objects[i].subject);
		EVP_PKEY_free(objects[i].key);
	}
	objectCount = 0;
}

static Session *session_of(void *handle)
{
	intptr_t i = (intptr_t)handle - 1;
	if (!initialized || i < 0 || i >= MAX_SESSIONS || !sessions[i].open)
		return NULL;
	return &sessions[i];
}

static int object_of(void *handle)
{
	intptr_t i = (intptr_t)handle - 1;
	return (i >= 0 && i < objectCount) ? (int)i : -1;
}

/* The bytes of one attribute of an object; returns CKR_OK or the reason there are none. */
static CK_RV attribute_bytes(const Object *o, CK_ULONG type, const void **data, int *len, int32_t *scratch)
{
	switch (type) {
	case CKA_CLASS:
		*scratch = o->class; *data = scratch; *len = sizeof *scratch; return CKR_OK;
	case CKA_LABEL:
		*data = o->label; *len = (int)strlen(o->label); return CKR_OK;
	case CKA_ID:
		*data = &o->id; *len = 1; return CKR_OK;
	case CKA_VALUE:
		if (o->class != CKO_CERTIFICATE)
			return CKR_ATTRIBUTE_SENSITIVE;
		*data = o->value; *len = o->valueLen; return CKR_OK;
	case CKA_SUBJECT:
		if (o->class != CKO_CERTIFICATE)
			return CKR_ATTRIBUTE_TYPE_INVALID;
		*data = o->subject; *len = o->subjectLen; return CKR_OK;
	default:
		return CKR_ATTRIBUTE_TYPE_INVALID;
	}
}

CK_RV C_Initialize(void *initArgs)
{
	if (initialized)
		return CKR_CRYPTOKI_ALREADY_INITIALIZED;
	objectCount = 0;
	load_card_object("Authentication", "authentication", 2);
	load_card_object("Signature", "signature", 3);
	memset(sessions, 0, sizeof sessions);
	initialized = 1;
	return CKR_OK;
}

CK_RV C_Finalize(void *reserved)
{
	if (!initialized)
		return CKR_CRYPTOKI_NOT_INITIALIZED;
	unload_card();
	memset(sessions, 0, sizeof sessions);
	initialized = 0;
	return CKR_OK;
}

CK_RV C_GetInfo(CK_INFO *info)
{
	if (!initialized)
		return CKR_CRYPTOKI_NOT_INITIALIZED;
	if (!info)
		return CKR_ARGUMENTS_BAD;
	memset(info, ' ', sizeof *info);
	info->cryptokiVersion.major = 2;
	info->cryptokiVersion.minor = 20;
	memcpy(info->manufacturerID, "LanviFen test card", 18);
	info->flags = 0;
	memcpy(info->libraryDescription, "Test eID PKCS#11 stand-in", 25);
	info->libraryVersion.major = 1;
	info->libraryVersion.minor = 0;
	return CKR_OK;
}

CK_RV C_GetSlotList(int32_t tokenPresent, int32_t *slotList, CK_ULONG *count)
{
	if (!initialized)
		return CKR_CRYPTOKI_NOT_INITIALIZED;
	if (!count)
		return CKR_ARGUMENTS_BAD;
	CK_ULONG slots = objectCount > 0 ? 1 : 0;
	if (slotList) {
		if (*count < slots) {
			*count = slots;
			return CKR_BUFFER_TOO_SMALL;
		}
		if (slots)
			slotList[0] = 0;
	}
	*count = slots;
	return CKR_OK;
}

CK_RV C_OpenSession(uint32_t slotId, uint32_t flags, void *application, void *notify, void **session)
{
	if (!initialized)
		return CKR_CRYPTOKI_NOT_INITIALIZED;
	if (!session)
		return CKR_ARGUMENTS_BAD;
	if (slotId != 0)
		return CKR_SLOT_ID_INVALID;
	if (objectCount == 0)
		return CKR_TOKEN_NOT_PRESENT;
	for (int i = 0; i < MAX_SESSIONS; i++) {
		if (!sessions[i].open) {
			memset(&sessions[i], 0, sizeof sessions[i]);
			sessions[i].open = 1;
			sessions[i].signKey = -1;
			*session = (void *)(intptr_t)(i + 1);
			return CKR_OK;
		}
	}
	return CKR_SESSION_COUNT;
}

CK_RV C_CloseSession(void *handle)
{
	Session *s = session_of(handle);
	if (!s)
		return initialized ? CKR_SESSION_HANDLE_INVALID : CKR_CRYPTOKI_NOT_INITIALIZED;
	s->open = 0;
	return CKR_OK;
}

/* Nothing logs in to this card (no C_Login), so no session has a user to log out. */
CK_RV C_Logout(void *handle)
{
	Session *s = session_of(handle);
	if (!s)
		return initialized ? CKR_SESSION_HANDLE_INVALID : CKR_CRYPTOKI_NOT_INITIALIZED;
	return CKR_USER_NOT_LOGGED_IN;
}

CK_RV C_FindObjectsInit(void *handle, CK_ATTRIBUTE *template, CK_ULONG count)
{
	Session *s = session_of(handle);
	if (!s)
		return initialized ? CKR_SESSION_HANDLE_INVALID : CKR_CRYPTOKI_NOT_INITIALIZED;
	if (s->findActive)
		return CKR_OPERATION_ACTIVE;
	if (count > 0 && !template)
		return CKR_ARGUMENTS_BAD;
	s->foundCount = 0;
	for (int o = 0; o < objectCount; o++) {
		int match = 1;
		for (int a = 0; a < count && match; a++) {
			const void *data; int len; int32_t scratch;
			if (attribute_bytes(&objects[o], template[a].type, &data, &len, &scratch) != CKR_OK
				|| len != template[a].valueLen || memcmp(data, template[a].value, len) != 0)
				match = 0;
		}
		if (match)
			s->found[s->foundCount++] = o;
	}
	s->findActive = 1;
	return CKR_OK;
}

CK_RV C_FindObjects(void *handle, void **found, CK_ULONG max, CK_ULONG *count)
{
	Session *s = session_of(handle);
	if (!s)
		return initialized ? CKR_SESSION_HANDLE_INVALID : CKR_CRYPTOKI_NOT_INITIALIZED;
	if (!s->findActive)
		return CKR_OPERATION_NOT_INITIALIZED;
	if (!found || !count)
		return CKR_ARGUMENTS_BAD;
	int n = 0;
	while (n < max && s->foundCount > 0) {
		found[n++] = (void *)(intptr_t)(s->found[0] + 1);
		memmove(s->found, s->found + 1, (--s->foundCount) * sizeof s->found[0]);
	}
	*count = n;
	return CKR_OK;
}

CK_RV C_FindObjectsFinal(void *handle)
{
	Session *s = session_of(handle);
	if (!s)
		return initialized ? CKR_SESSION_HANDLE_INVALID : CKR_CRYPTOKI_NOT_INITIALIZED;
	if (!s->findActive)
		return CKR_OPERATION_NOT_INITIALIZED;
	s->findActive = 0;
	s->foundCount = 0;
	return CKR_OK;
}

CK_RV C_GetAttributeValue(void *handle, void *object, CK_ATTRIBUTE *template, CK_ULONG count)
{
	Session *s = session_of(handle);
	if (!s)
		return initialized ? CKR_SESSION_HANDLE_INVALID : CKR_CRYPTOKI_NOT_INITIALIZED;
	int o = object_of(object);
	if (o < 0)
		return CKR_OBJECT_HANDLE_INVALID;
	if (count > 0 && !template)
		return CKR_ARGUMENTS_BAD;
	CK_RV result = CKR_OK;
	for (int a = 0; a < count; a++) {
		const void *data; int len; int32_t scratch;
		CK_RV rv = attribute_bytes(&objects[o], template[a].type, &data, &len, &scratch);
		if (rv != CKR_OK) {
			template[a].valueLen = -1;
			result = rv;
		} else if (!template[a].value) {
			template[a].valueLen = len;
		} else if (template[a].valueLen < len) {
			template[a].valueLen = -1;
			result = CKR_BUFFER_TOO_SMALL;
		} else {
			/* Like the card's module as Eid/Cryptoki reads it: the value is zero padded to the
			 * caller's buffer, whose full length is reported back. */
			memcpy(template[a].value, data, len);
			memset((unsigned char *)template[a].value + len, 0, template[a].valueLen - len);
		}
	}
	return result;
}

CK_RV C_SignInit(void *handle, CK_MECHANISM *mechanism, void *key)
{
	Session *s = session_of(handle);
	if (!s)
		return initialized ? CKR_SESSION_HANDLE_INVALID : CKR_CRYPTOKI_NOT_INITIALIZED;
	if (!mechanism)
		return CKR_ARGUMENTS_BAD;
	if (s->signKey >= 0)
		return CKR_OPERATION_ACTIVE;
	int o = object_of(key);
	if (o < 0 || objects[o].class != CKO_PRIVATE_KEY)
		return CKR_KEY_HANDLE_INVALID;
	if (mechanism->mechanism != CKM_RSA_PKCS && mechanism->mechanism != CKM_SHA1_RSA_PKCS)
		return CKR_MECHANISM_INVALID;
	s->signKey = o;
	s->signMechanism = mechanism->mechanism;
	return CKR_OK;
}

/* PKCS#1 v1.5 signature: of the DigestInfo given (CKM_RSA_PKCS) or of SHA-1 of the data. */
CK_RV C_Sign(void *handle, const unsigned char *data, CK_ULONG dataLen, unsigned char *signature, CK_ULONG *signatureLen)
{
	static const unsigned char sha1Prefix[] = { 0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2b, 0x0e, 0x03, 0x02, 0x1a, 0x05, 0x00, 0x04, 0x14 };
	Session *s = session_of(handle);
	if (!s)
		return initialized ? CKR_SESSION_HANDLE_INVALID : CKR_CRYPTOKI_NOT_INITIALIZED;
	if (s->signKey < 0)
		return CKR_OPERATION_NOT_INITIALIZED;
	if (!signatureLen || (!data && dataLen > 0))
		return CKR_ARGUMENTS_BAD;

	EVP_PKEY *key = objects[s->signKey].key;
	CK_ULONG size = EVP_PKEY_get_size(key);
	if (!signature) {
		*signatureLen = size;
		return CKR_OK;
	}
	if (*signatureLen < size) {
		*signatureLen = size;
		return CKR_BUFFER_TOO_SMALL;
	}

	unsigned char digestInfo[sizeof sha1Prefix + 20];
	const unsigned char *input = data;
	size_t inputLen = dataLen;
	if (s->signMechanism == CKM_SHA1_RSA_PKCS) {
		memcpy(digestInfo, sha1Prefix, sizeof sha1Prefix);
		EVP_Digest(data, dataLen, digestInfo + sizeof sha1Prefix, NULL, EVP_sha1(), NULL);
		input = digestInfo;
		inputLen = sizeof digestInfo;
	}

	CK_RV rv = CKR_GENERAL_ERROR;
	size_t outLen = size;
	EVP_PKEY_CTX *ctx = EVP_PKEY_CTX_new(key, NULL);
	if (ctx && EVP_PKEY_sign_init(ctx) > 0 && EVP_PKEY_CTX_set_rsa_padding(ctx, RSA_PKCS1_PADDING) > 0
		&& EVP_PKEY_sign(ctx, signature, &outLen, input, inputLen) > 0) {
		*signatureLen = (CK_ULONG)outLen;
		rv = CKR_OK;
	}
	EVP_PKEY_CTX_free(ctx);
	s->signKey = -1;
	return rv;
}
