#!/usr/bin/env bash
# Stand-in setup (run by the README and .ci/run; safe to run twice). It makes what the real world
# gives the program: the citizen's test eID card (a test citizen CA, the Authentication and
# Signature certificates with their keys, the identity fields) in $HOME/.testcard, the card's
# Authentication certificate with its key in Mono's CurrentUser\My store, the TLS certificate of
# the LanviFen services stand-in (pilot/prod.lanvifen.be) under the test CA, Mono's trust in the
# test CA, and the mapping of both host names to 127.0.0.1 in /etc/hosts.
set -euo pipefail

CARD="$HOME/.testcard"
mkdir -p "$CARD"
cd "$CARD"

# The citizen of the test card.
NATIONAL_NUMBER=85011500180
SURNAME=Testeur
FIRST_NAME="Alice Marie"
GIVEN_FIRST=Alice

if [ ! -f tls.pfx ]; then
	# Test citizen CA.
	openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 \
		-subj "/C=BE/O=LanviFen test/CN=LanviFen Test Citizen CA" \
		-addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
		-keyout ca.key.pem -out ca.pem 2>/dev/null

	# The card's two citizen certificates (1024-bit keys, as the card's signatures are 128 bytes).
	make_citizen_cert() { # name usage
		local name=$1 usage=$2
		local file
		file=$(echo "$name" | tr 'A-Z' 'a-z')
		openssl req -new -newkey rsa:1024 -nodes -keyout "$file.key.pem" -out "$file.csr" \
			-subj "/C=BE/CN=$GIVEN_FIRST $SURNAME ($name)/SN=$SURNAME/GN=$FIRST_NAME/serialNumber=$NATIONAL_NUMBER" 2>/dev/null
		printf 'basicConstraints=CA:FALSE\nkeyUsage=critical,%s\n' "$usage" > "$file.ext"
		openssl x509 -req -in "$file.csr" -CA ca.pem -CAkey ca.key.pem -set_serial "0x$(openssl rand -hex 8)" \
			-days 1825 -sha256 -extfile "$file.ext" -outform DER -out "$file.der" 2>/dev/null
		openssl x509 -inform DER -in "$file.der" -out "$file.pem"
		openssl pkcs12 -export -in "$file.pem" -inkey "$file.key.pem" -name "$name" -passout pass:test \
			-keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -out "$file.pfx"
		rm -f "$file.csr" "$file.ext"
	}
	make_citizen_cert Authentication digitalSignature
	make_citizen_cert Signature nonRepudiation

	# TLS certificate of the services stand-in.
	openssl req -new -newkey rsa:2048 -nodes -keyout tls.key.pem -out tls.csr -subj "/CN=pilot.lanvifen.be" 2>/dev/null
	printf 'basicConstraints=CA:FALSE\nkeyUsage=critical,digitalSignature,keyEncipherment\nextendedKeyUsage=serverAuth\nsubjectAltName=DNS:pilot.lanvifen.be,DNS:prod.lanvifen.be,DNS:localhost,IP:127.0.0.1\n' > tls.ext
	openssl x509 -req -in tls.csr -CA ca.pem -CAkey ca.key.pem -set_serial "0x$(openssl rand -hex 8)" \
		-days 1825 -sha256 -extfile tls.ext -out tls.pem 2>/dev/null
	openssl pkcs12 -export -in tls.pem -inkey tls.key.pem -certfile ca.pem -passout pass:test \
		-keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -out tls.pfx
	rm -f tls.csr tls.ext
fi

# Identity fields read from the card by the eID reader stand-ins.
cat > identity.txt <<IDENTITY
nationalNumber=$NATIONAL_NUMBER
surname=$SURNAME
firstName=$FIRST_NAME
gender=F
dateOfBirth=19850115
street=Rue de la Loi 16
zipCode=1000
municipality=Bruxelles
IDENTITY

# Mono: the Authentication certificate with its private key in CurrentUser\My (the keypair
# store keeps the key), and the test CA as trusted root (user and machine stores, both TLS
# providers' formats).
# (certmgr takes certificates from files named .cer.)
TMP=$(mktemp -d)
trap 'rm -rf "$TMP"' EXIT
cp authentication.der "$TMP/authentication.cer"
cp ca.pem "$TMP/ca.cer"
certmgr -add -c My "$TMP/authentication.cer" >/dev/null
certmgr -importKey -c -p test My authentication.pfx >/dev/null
certmgr -add -c Trust "$TMP/ca.cer" >/dev/null
cert-sync --quiet --user ca.pem >/dev/null
if [ "$(id -u)" = 0 ]; then
	certmgr -add -c -m Trust "$TMP/ca.cer" >/dev/null
	cp ca.pem /usr/local/share/ca-certificates/lanvifen-test-ca.crt
	update-ca-certificates >/dev/null 2>&1 || true
	cert-sync --quiet /etc/ssl/certs/ca-certificates.crt >/dev/null
fi

# The code's own service addresses point at this machine.
if ! grep -q "pilot.lanvifen.be" /etc/hosts; then
	echo "127.0.0.1 pilot.lanvifen.be prod.lanvifen.be" >> /etc/hosts
fi

echo "test card ready in $CARD"
