DLL = src/samweb/bin/samm_web.dll
DB = src/samweb/App_Data/samm_01.db
REFS = -r:System.Web -r:System.Data -r:System.Configuration -r:Mono.Data.Sqlite
FUENTES = $(shell find src -name '*.cs')

all: $(DLL) stubs/sincronizador.exe $(DB)

$(DLL): $(FUENTES)
	mkdir -p $(dir $@)
	mcs -nologo -target:library -out:$@ $(REFS) $(FUENTES)

stubs/sincronizador.exe: stubs/sincronizador.cs
	mcs -nologo -out:$@ $<

$(DB):
	mkdir -p $(dir $@)
	sqlite3 $@ < src/capadatos/samm.sql

tests/tests.dll: $(DLL) $(wildcard tests/*.cs)
	cp $(DLL) tests/
	mcs -nologo -target:library -pkg:nunit -out:$@ $(REFS) -r:$(DLL) $(wildcard tests/*.cs)

run: all
	trap 'kill 0' INT TERM EXIT; \
	mono stubs/sincronizador.exe & \
	fastcgi-mono-server4 /applications=/:src/samweb /socket=tcp:127.0.0.1:9000 & \
	nginx -p $(CURDIR)/ -c nginx.conf -e stderr -g 'daemon off;' & \
	echo "http://127.0.0.1:8080/forms/doc/itemDocumento.aspx?d=1"; wait

test: all tests/tests.dll
	rm -f $(DB)
	$(MAKE) $(DB)
	sqlite3 $(DB) < tests/datos.sql
	setsid $(MAKE) run & p=$$!; \
	for i in $$(seq 120); do curl -so /dev/null -f http://127.0.0.1:8080/forms/doc/itemDocumento.aspx?d=1 && break; sleep 1; done; \
	nunit-console -nologo -noresult tests/tests.dll; r=$$?; kill -- -$$p; exit $$r

.PHONY: all run test
