#!/bin/sh
# Stand-in for the maker's OPC UA CAs, which cannot be had: makes once, with openssl, a stand-in root CA and, issued by
# it, a stand-in SignConfig CA (signs the signers of access configurations) and a stand-in user CA (issues user
# certificates). Writes <name>.der (the certificate 020/023 embed) and <name>.key (its private key, PEM, no password).
set -e
cd "$(dirname "$0")"
ext="basicConstraints=critical,CA:TRUE
keyUsage=critical,keyCertSign,cRLSign
subjectKeyIdentifier=hash
authorityKeyIdentifier=keyid"

ca() { # file, common name, issuer file (none: self-signed)
    openssl req -new -newkey rsa:2048 -nodes -keyout "$1.key" -subj "/O=Landalia (stand-in)/CN=$2" -out "$1.csr"
    if [ -z "$3" ]; then signer="-signkey $1.key"; else signer="-CA $3.der -CAform DER -CAkey $3.key"; fi
    printf '%s\n' "$ext" > "$1.ext"
    openssl x509 -req -in "$1.csr" $signer -set_serial "0x$(openssl rand -hex 8)" -days 7300 -extfile "$1.ext" \
        -outform DER -out "$1.der"
    rm "$1.csr" "$1.ext"
}

ca landalia_Opc_UA_Root_CA "Landalia OPC UA Root CA (stand-in)"
ca landalia_Opc_UA_SignConfig_CA "Landalia OPC UA SignConfig CA (stand-in)" landalia_Opc_UA_Root_CA
ca landalia_Opc_UA_User_CA "Landalia OPC UA User CA (stand-in)" landalia_Opc_UA_Root_CA
